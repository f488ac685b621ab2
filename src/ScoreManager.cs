/*
 * Adds scorePerTouch for every neutral or bonus touch event and broadcasts the new total; three
 * touches at the default of 5 send 15.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public int scorePerTouch = 5;
    private int score = 0;

    public void Awake()
    {
        Observer.neutralTouchedHandler += OnScoreUp;
        Observer.bonusTouchedHandler += OnScoreUp;
    }//end Awake

    private void OnScoreUp(NPC npc)
    {
        score += scorePerTouch;
        Observer.OnScoreChange(score);
    }//end OnScoreUp

}//end ScoreManager
