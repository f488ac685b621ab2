/*
 * Turns left clicks into game-flow events through a small screen state machine. Clicks at TITLE,
 * MAIN and END raise title exit, game start and reset, and each moves to the next state. LOAD
 * waits for the game-loaded event, and END is entered by game over. Clicks in LOAD, PLAY or RESET
 * do nothing. During PLAY, releasing the button raises the mouse-up event.
 */
using UnityEngine;

public class ScreenClickHandler : MonoBehaviour {

    public enum ScreenState { LOAD, TITLE, MAIN, PLAY, END, RESET };
    public ScreenState screenState = ScreenState.LOAD;

    private void Awake()
    {
        Observer.gameLoadedHandler += OnGameLoaded;
        Observer.gameOverHandler += OnGameOver;
    }
    private void OnGameLoaded()
    {
        screenState = ScreenState.TITLE;
    }//end OnGameLoaded

    private void OnGameOver()
    {
        screenState = ScreenState.END;
    }//end OnGameOver

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            switch (screenState)
            {
                case ScreenState.TITLE:
                    Observer.OnGameTitleExited();
                    screenState = ScreenState.MAIN;
                    break;
                case ScreenState.MAIN:
                    Observer.OnGameInitiated();
                    screenState = ScreenState.PLAY;
                    break;
                case ScreenState.PLAY:
                    break;
                case ScreenState.END:
                    Observer.OnGameReset();
                    screenState = ScreenState.RESET;
                	break;
            }//end switch
        
		}//end if

		if(Input.GetMouseButtonUp(0)){

			if(screenState == ScreenState.PLAY){

				Observer.OnMouseUp();

			}//end if

		}//end if

    }//end Update

}//end ScreenClickHandler
