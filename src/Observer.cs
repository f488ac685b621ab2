/*
 * Central static event hub: each game event pairs a delegate type, a static handler and an On
 * method that invokes it only when something is subscribed, so raising an event with no listeners
 * does nothing. Subscribers add themselves, mostly in Awake, and handlers run synchronously in
 * subscription order on the caller's frame. The first six handlers are C# events, so outside code
 * can only add or remove handlers. The rest are plain public delegate fields, which outside code
 * can also overwrite. An inspector-driven Update can fire three boss events for testing, and
 * ResetHandlers clears every subscription.
 */
using UnityEngine;

public class Observer : MonoBehaviour {

    public delegate void GameLoadedDelegate();
    /// <summary>
    /// ScreenClickHandler listens to move from LOAD to TITLE.
    /// </summary>
    public static event GameLoadedDelegate gameLoadedHandler;
    public static void OnGameLoaded()
    {
        if (gameLoadedHandler != null)
        {
            gameLoadedHandler();
        }
    }//end OnGameLoadedEvent

    public delegate void GameTitleExitedDelegate();
    public static event GameTitleExitedDelegate gameTitleExitedHandler;
    /// <summary>
    /// Raised by ScreenClickHandler on the title click; NPC and UIManager both listen.
    /// </summary>
    public static void OnGameTitleExited()
    {
        if (gameTitleExitedHandler != null)
        {
            gameTitleExitedHandler();
        }
    }//end OnGameTitlExited

    public delegate void GameInitiatedDelegate();
    public static event GameInitiatedDelegate gameInitiatedHandler;
    /// <summary>
    /// Raised on the second click; a STARTUP NPC starts cheering and UIManager switches to the play
    /// screen.
    /// </summary>
    public static void OnGameInitiated()
    {
        if (gameInitiatedHandler != null)
        {
            gameInitiatedHandler();
        }
    }//end OnGameInitiated

    public delegate void GameOverDelegate();
    public static event GameOverDelegate gameOverHandler;
    /// <summary>
    /// Raised when the player touches an untouched grump; it moves ScreenClickHandler to END and
    /// shows the game-over screen.
    /// </summary>
    public static void OnGameOver()
    {
        if (gameOverHandler != null)
        {
            gameOverHandler();
        }
    }//end OnGameOver

    public delegate void GameResetDelegate();
    public static event GameResetDelegate gameResetHandler;
    public static void OnGameReset()
    {
        if (gameResetHandler != null)
        {
            gameResetHandler();
        }
    }//end OnGameReset

    public delegate void ScoreChangeDelegate(int newScore);
    public static event ScoreChangeDelegate scoreChangeHandler;
    /// <summary>
    /// Carries the running total, not the increment; ScoreManager sends it and UIManager writes it
    /// to both score texts.
    /// </summary>
    public static void OnScoreChange(int newScore)
    {
        if (scoreChangeHandler != null)
        {
            scoreChangeHandler(newScore);
        }
    }//end OnScoreChange

    public delegate void GrumpTouchedDelegate(NPC grumpTouched);
    /// <summary>
    /// NPCSpawner subscribes here to stop spawning for good.
    /// </summary>
    public static GrumpTouchedDelegate grumpTouchedHandler;

    public static void OnGrumpTouched(NPC grumpTouched)
    {
        if (grumpTouchedHandler != null)
        {
            grumpTouchedHandler(grumpTouched);
        }
    }//end OnGrumpTouched

    public delegate void ShotDelegate(Vector3 firePosition);
    public static ShotDelegate shotHandler;

    /// <summary>
    /// Every Shot tagged Shot subscribes, so one call repositions and launches all of them.
    /// </summary>
    public static void OnShot(Vector3 firePosition)
    {
        if (shotHandler != null)
        {
            shotHandler(firePosition);
        }
    }//end OnShot

    public delegate void GrumpShotDelegate(Vector3 firePosition);
    public static GrumpShotDelegate grumpShotHandler;

    public static void OnGrumpShot(Vector3 firePosition)
    {
        if (grumpShotHandler != null)
        {
            grumpShotHandler(firePosition);
        }
    }//end OnGrumpShot

    public delegate void BonusTouchedDelegate(NPC bonusTouched);
    public static BonusTouchedDelegate bonusTouchedHandler;

    public static void OnBonusTouched(NPC bonusTouched)
    {
        if (bonusTouchedHandler != null)
        {
            bonusTouchedHandler(bonusTouched);
        }
    }//end OnBonusTouched

    public delegate void MouseUpDelegate();
    public static MouseUpDelegate mouseUpHandler;

    public static void OnMouseUp()
    {
        if (mouseUpHandler != null)
        {
            mouseUpHandler();
        }
    }//end OnMouseUP

    public delegate void NeutralTouchedDelegate(NPC neutralTouched);
    public static NeutralTouchedDelegate neutralTouchedHandler;

    /// <summary>
    /// Raised for neutral and STARTUP player contacts and for shots or Bonus objects hitting grumps
    /// or neutrals; each call adds scorePerTouch to the score.
    /// </summary>
    public static void OnNeutralTouched(NPC neutralTouched)
    {
        if (neutralTouchedHandler != null)
        {
            neutralTouchedHandler(neutralTouched);
        }
    }//end OnNeutralTouched

    public delegate void ShotBarDelegate(float shotValue);
    public static ShotBarDelegate shotBarHandler;

    /// <summary>
    /// Shot sends its elapsed flight time here every physics step while it is moving.
    /// </summary>
    public static void OnShotBar (float shotValue)
    {
        if (shotBarHandler != null)
        {
            shotBarHandler(shotValue);
        }
    }//end OnShotBar

	public delegate void BossApproachesDelegate();
	public static BossApproachesDelegate bossApproachesHandler;
	
	/// <summary>
	/// NPCSpawner raises it after bossInterval seconds, and it also flips that spawner's boss flag.
	/// </summary>
	public static void OnBossApproaches(){
		if(bossApproachesHandler != null){
			bossApproachesHandler();
		}
	}//end OnBossApproaches
	
	public delegate void BossDeadDelegate();
	public static BossDeadDelegate bossDeadHandler;
	
	public static void OnBossDead(){
		if(bossDeadHandler != null){
			bossDeadHandler();
		}
	}//end OnBossDead
	
	public delegate void WarningAnimationDelegate();
	public static WarningAnimationDelegate warningAnimationHandler;	
	
	public static void OnWarningAnimation(){
		if(warningAnimationHandler != null){
			warningAnimationHandler();
		}
	}//end OnWarningAnimation
	
	public delegate void BossReadyDelegate();
	public static BossReadyDelegate bossReadyHandler;
	
	public static void OnBossReady(){
		if(bossReadyHandler != null){
			bossReadyHandler();
		}
	}//end OnBossReady
	
	public delegate void BossDamageDelegate(int health);
	public static BossDamageDelegate bossDamageHandler;
	
	public static void OnBossDamage(int health){
		if(bossDamageHandler != null){
			bossDamageHandler(health);
		}
	}//end OnBossDamage
	
	public delegate void BossCleanupDelegate();
	public static BossCleanupDelegate bossCleanupHandler;
	
	/// <summary>
	/// Flips NPCSpawner's boss flag back, so it has to follow a boss approach before random NPCs
	/// spawn again.
	/// </summary>
	public static void OnBossCleanup(){
		if(bossCleanupHandler != null){
			bossCleanupHandler();
		}
	}//end OnBossCleanup

	public delegate void BossHitDelegate();
	public static BossHitDelegate bossHitHandler;
	
	public static void OnBossHit(){
		if(bossHitHandler != null){
			bossHitHandler();
		}
	}//end OnBossHit

    public enum SimulatedEvent { BOSSDEAD, BOSSCLEANUP, BOSSAPPROACHES }
    public SimulatedEvent eventTosimulate;
    /// <summary>
    /// Setting this in the inspector fires eventTosimulate once on the next frame; Update clears
    /// the flag first so the event does not repeat.
    /// </summary>
    public bool simulateEvent = false;
    // CHECK TO SEE IF SIMULATING EVENTS...
    public void Update()
    {
        if (simulateEvent)
        {
            simulateEvent = false;
            switch (eventTosimulate)
            {
                case SimulatedEvent.BOSSCLEANUP:
                    OnBossCleanup();
                    break;
                case SimulatedEvent.BOSSDEAD:
                    OnBossDead();
                    break;
                case SimulatedEvent.BOSSAPPROACHES:
                    OnBossApproaches();
                    break;
            }//end switch
        }//end if

    }//end Update

    /// <summary>
    /// Handlers are static and outlive the objects that subscribed; clearing all twenty drops those
    /// subscribers, and the shown classes subscribe again only when their Awake runs.
    /// </summary>
    public static void ResetHandlers()
    {
        gameTitleExitedHandler = null;
        gameLoadedHandler = null;
        gameInitiatedHandler = null;
        gameOverHandler = null;
        gameResetHandler = null;
        scoreChangeHandler = null;
        grumpTouchedHandler = null;
        neutralTouchedHandler = null;
        bonusTouchedHandler = null;
        shotHandler = null;
        shotBarHandler = null;
        grumpShotHandler = null;
        bossApproachesHandler = null;
        bossDeadHandler = null;
        warningAnimationHandler = null;
        bossReadyHandler = null;
        bossDamageHandler = null;
        bossCleanupHandler = null;
        bossHitHandler = null;
        mouseUpHandler = null;
    }//end ResetHandlers

}//end Observer
