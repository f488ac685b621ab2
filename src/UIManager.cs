/*
 * Swaps UI panels as game-flow events arrive: title to tap screen on title exit, tap screen to
 * play screen on game start, play screen to game over at the end, and a fade animation on reset.
 * Each score change rewrites both the live and the final score text, so the game-over screen
 * already holds the latest total.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

    public GameObject titleScreen;
    public GameObject tapScreen;
    public GameObject playScreen;
    public GameObject gameOverScreen;
    public Text scoreText, finalScoreText;
    public Animator fade;

    private void Awake()
    {
        Observer.scoreChangeHandler += OnScoreUp;
        Observer.gameTitleExitedHandler += OnGameTitleExited;
        Observer.gameInitiatedHandler += OnGameInitiated;
        Observer.gameOverHandler += OnGameOver;
        Observer.gameResetHandler += OnGameReset;
    }
    private void OnScoreUp(int score)
    {
        scoreText.text = "score: " + score;
        finalScoreText.text = "final score: " + score;
    }//end OnScoreUp

    private void OnGameInitiated()
    {
        tapScreen.SetActive(false);
        playScreen.SetActive(true);
    }//end OnGameInitiated

    private void OnGameTitleExited()
    {
        titleScreen.SetActive(false);
        tapScreen.SetActive(true);
    }//end OnGameTitleExited

    private void OnGameOver()
    {
        playScreen.SetActive(false);
        gameOverScreen.SetActive(true);
    }

    private void OnGameReset()
    {
        Debug.Log("Reset!");
        fade.Play("on");
    }

}//end UIManager
