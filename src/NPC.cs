/*
 * Drives one crowd member: it slides left at a speed tied to camera zoom, shows its state through
 * a sprite tint and animation, and reacts to trigger contacts by changing state and raising
 * Observer events. Pool.SpawnNewNPC creates it and calls Spawn, which sets state, colour, position
 * and velocity before activating it. Awake subscribes to the two title-sequence events, but only
 * for an NPC already in the INVISIBLE or STARTUP state. Colour changes run as LerpColor
 * coroutines, and several can run at once on the same sprite. The touched flag lets each scoring
 * or game-over reaction fire once, until a GrumpShot clears it.
 */
using UnityEngine;
using System.Collections;

public class NPC : PoolableObject {
    public enum NPCState {INVISIBLE, NEUTRAL, BONUS, CHEERS, GRUMP, STARTUP};
    public NPCState myNPCState = NPCState.NEUTRAL;
    /// <summary>
    /// World units per second along x, negative so NPCs travel left; FixedUpdate multiplies it by
    /// the camera zoom factor.
    /// </summary>
    private static float moveSpeed = -1.8f;
    /// <summary>
    /// Colours are written as 0-255 RGB channels divided by 255, since Color takes floats from 0 to
    /// 1.
    /// </summary>
    public static Color grumpColor = new Color(226.0f / 255.0f, 142.0f / 255.0f, 142.0f / 255.0f);
    public static Color cheersColor = new Color(132.0f / 255.0f, 224.0f / 255.0f, 111.0f / 255.0f);
    public static Color neutralColor = new Color(142.0f / 255.0f, 150.0f / 255.0f, 226.0f / 255.0f);
    /// <summary>
    /// Same RGB as neutralColor with alpha 0, so lerping from it to neutralColor fades the NPC in
    /// without a change of hue.
    /// </summary>
    public static Color invisibleColor = new Color(142.0f / 255.0f, 150.0f / 255.0f, 226.0f / 255.0f, 0);
    public static Color startupColor = new Color(183.0f / 255.0f, 95.0f / 255.0f, 238.0f / 255.0f);
	public static Color bonusColor = new Color(221.0f / 255.0f, 199.0f / 255.0f, 75.0f / 255.0f);
    /// <summary>
    /// Duration in seconds of each LerpColor fade.
    /// </summary>
    private static float lerpSpeed = 0.25f;
    /// <summary>
    /// Set once this NPC has scored or ended the game, so later player contacts only replay a
    /// colour pulse; a GrumpShot clears it.
    /// </summary>
    private bool touched = false;
    /// <summary>
    /// Flipping this in the inspector plays one test pulse; manualLerp remembers the last value
    /// seen, so each flip triggers exactly once.
    /// </summary>
    public bool simulateLerp = false;
    private bool manualLerp = false;

	public void Spawn(NPCState newNPCType, Vector3 newPosition)
	{
		// Cleared first so a newly spawned NPC can score again, before the tint and animation for
		// the requested state are applied.
		touched = false;
        myNPCState = newNPCType;
        switch (myNPCState)
        {
            case NPCState.INVISIBLE:
                mainSprite.color = invisibleColor;
                mainAnimator.Play("Neutral");
                break;
            case NPCState.CHEERS:
                mainSprite.color = cheersColor;
                mainAnimator.Play("Cheers");
                break;
            case NPCState.GRUMP:
                mainSprite.color = grumpColor;
                mainAnimator.Play("Grump");
                break;
            case NPCState.NEUTRAL:
                mainSprite.color = neutralColor;
                mainAnimator.Play("Neutral");
                break;
            case NPCState.STARTUP:
                mainSprite.color = startupColor;
                mainAnimator.Play("Neutral");
                break;
		    case NPCState.BONUS:
	            mainSprite.color = bonusColor;
	            mainAnimator.Play("Neutral");
	            break;

        }

		transform.position = newPosition;
        // While paused no velocity is given here; FixedUpdate sets it once the pause ends.
        if (!GlobalVariables.paused)
        {
            mainRigidbody.velocity = new Vector2(moveSpeed, 0);
        }

		// Activation comes last, so the object only becomes active once its state and position are
		// in place.
		base.Spawn();
    }

    private void OnGameTitleExited()
    {
        // Unity's overloaded == reports a destroyed component as null, so an NPC that is gone but
        // still in the static event list starts no coroutine. The INVISIBLE NPC fades in and
        // becomes an ordinary NEUTRAL one.
        if (myNPCState == NPCState.INVISIBLE && this!=null)
        {
            StartCoroutine(LerpColor(invisibleColor, neutralColor, lerpSpeed, false));
            myNPCState = NPCState.NEUTRAL;
        }
    }//end OnGameTitleExit

    private void OnGameInitiated()
    {
        // The STARTUP NPC is marked touched, so after the game starts the player gets no score
        // from it, only a pulse.
        if (myNPCState == NPCState.STARTUP)
        {
            touched = true;
            mainAnimator.Play("Cheers");
            StartCoroutine(LerpColor(startupColor, cheersColor, lerpSpeed, false));
        }
    }//end OnGameInitiated
	
	private void Awake(){

		// Subscriptions depend on the state at the moment Awake runs; a later Spawn into another
		// state neither adds nor removes them.
		if(myNPCState == NPCState.INVISIBLE){

			Observer.gameTitleExitedHandler += OnGameTitleExited;

		}//end if

		if(myNPCState == NPCState.STARTUP){

			Observer.gameInitiatedHandler += OnGameInitiated;

		}

        // Gives the sprite the tint of its current state without touching animation or velocity,
        // which Spawn handles.
        switch (myNPCState)
        {
            case NPCState.INVISIBLE:
                mainSprite.color = invisibleColor;
                break;
            case NPCState.CHEERS:
                mainSprite.color = cheersColor;
                break;
            case NPCState.GRUMP:
                mainSprite.color = grumpColor;
                break;
            case NPCState.NEUTRAL:
                mainSprite.color = neutralColor;
                break;
            case NPCState.STARTUP:
                mainSprite.color = startupColor;
                break;
		    case NPCState.BONUS:
	            mainSprite.color = bonusColor;
	            break;
        }

    }//end Awake

    /// <summary>
    /// Fades the sprite over ttChange seconds, advancing by frame time; the last step can push
    /// pTime/ttChange past 1, which Color.Lerp clamps, so the fade ends exactly on to. With
    /// backAgain it then fades a quarter of the way back: for neutral to cheers, the second pass
    /// ends 25% of the way from cheers toward neutral.
    /// </summary>
    IEnumerator LerpColor(Color from, Color to, float ttChange, bool backAgain)
    {
        float pTime = 0;

        while (pTime < ttChange)
        {
            pTime += Time.deltaTime;
            mainSprite.color = Color.Lerp(from, to, pTime/ttChange);
            yield return null;
        }

        if (backAgain)
        {
            yield return StartCoroutine(LerpColor(to, Color.Lerp(to, from, 0.25f), ttChange, false));
        }
        else
        {
            yield return null;
        }
    }

    public override void Despawn()
    {
        base.Despawn();
    }

    public void FixedUpdate()
    {
        // scale is the zoom factor: with orthographicSize at twice GlobalVariables.minSize, the
        // speed becomes -1.8 x 2 = -3.6 units per second, rewritten every physics step.
        float scale = Camera.main.orthographicSize / GlobalVariables.minSize;
        if (!GlobalVariables.paused)
        {
            mainRigidbody.velocity = new Vector2(moveSpeed * scale, 0);
        }
        if (manualLerp != simulateLerp)
        {
            manualLerp = simulateLerp;
            StartCoroutine(LerpColor(neutralColor, cheersColor,  lerpSpeed, true));
        }

    }

	public void OnTriggerEnter2D(Collider2D collision){

		// Each tag has its own if block; a collider has one tag, so at most one block runs per
		// contact.
		if(collision.gameObject.tag == "Player"){

			// An untouched grump reports itself and is marked touched, so a second contact cannot
			// end the game again, and then raises game over.
			if(myNPCState == NPCState.GRUMP && !touched){
					
				Observer.OnGrumpTouched(this);
				touched = true;
                Observer.OnGameOver();
			}
            else if(myNPCState == NPCState.NEUTRAL && !touched)
            {
			    // Neutral and STARTUP contacts both score through OnNeutralTouched and turn into
			    // CHEERS, so later contacts fall into the touched branch below.
			    Observer.OnNeutralTouched(this);
                mainAnimator.Play("Cheers");
                myNPCState = NPCState.CHEERS;
                StartCoroutine(LerpColor(mainSprite.color, cheersColor, lerpSpeed, true));
			    touched = true;
            }else if(myNPCState == NPCState.BONUS && !touched){
		    	Observer.OnBonusTouched(this);
		    	mainAnimator.Play("Cheers");
                myNPCState = NPCState.CHEERS;
                // A bonus NPC keeps the bonus tint instead of pulsing back toward cheers.
                StartCoroutine(LerpColor(mainSprite.color, bonusColor, lerpSpeed, false));
                touched = true;
            }else if(myNPCState == NPCState.STARTUP && !touched)
            {
		    	Observer.OnNeutralTouched(this);
                mainAnimator.Play("Cheers");
                myNPCState = NPCState.CHEERS;
                StartCoroutine(LerpColor(mainSprite.color, cheersColor, lerpSpeed, true));
			    touched = true;
            }else if(touched){
            	// Touched NPCs only replay the pulse; a touched GRUMP has no case here and nothing
            	// happens.
            	switch(myNPCState){
            		case NPCState.NEUTRAL:
            			StartCoroutine(LerpColor(mainSprite.color, cheersColor, lerpSpeed, true));
            			break;
            		case NPCState.BONUS:
            			StartCoroutine(LerpColor(mainSprite.color, cheersColor, lerpSpeed, true));
            			break;
            		case NPCState.CHEERS:
            			StartCoroutine(LerpColor(mainSprite.color, cheersColor, lerpSpeed, true));
            			break;
            		case NPCState.STARTUP:
            			StartCoroutine(LerpColor(mainSprite.color, cheersColor, lerpSpeed, true));
            			break;
            	}
            }//end else
		}//end if

		if(collision.gameObject.tag == "GrumpShot"){
				
			// Clears touched and turns any NPC, even one already cheering, into a grump, so the
			// player's next contact with it ends the game.
			touched = false;
			myNPCState = NPCState.GRUMP;
			mainAnimator.Play("Grump");
            StartCoroutine(LerpColor(mainSprite.color, grumpColor, lerpSpeed, false));

		}//end if

		// Player shots turn untouched grumps and neutrals into cheering, scoring NPCs; touched and
		// STARTUP NPCs stay as they are.
		if(collision.gameObject.tag == "Shot" && !touched){
			
			if(myNPCState == NPCState.GRUMP || myNPCState == NPCState.NEUTRAL){
				Observer.OnNeutralTouched(this);
				mainAnimator.Play("Cheers");
				myNPCState = NPCState.CHEERS;
                StartCoroutine(LerpColor(mainSprite.color, startupColor, lerpSpeed, false));
				touched = true;
			}else if(myNPCState == NPCState.BONUS){
				Observer.OnBonusTouched(this);
				mainAnimator.Play("Cheers");
				myNPCState = NPCState.CHEERS;
	            StartCoroutine(LerpColor(mainSprite.color, bonusColor, lerpSpeed, false));
				touched = true;
			}

		}


		// A Bonus-tagged object converts NPCs the way a shot does, but both branches tint the NPC
		// with bonusColor.
		if(collision.gameObject.tag == "Bonus" && !touched){

			if(myNPCState == NPCState.GRUMP || myNPCState == NPCState.NEUTRAL){
				Observer.OnNeutralTouched(this);
				mainAnimator.Play("Cheers");
				myNPCState = NPCState.CHEERS;
	            StartCoroutine(LerpColor(mainSprite.color, bonusColor, lerpSpeed, false));
				touched = true;
			}else if(myNPCState == NPCState.BONUS){
				Observer.OnBonusTouched(this);
				mainAnimator.Play("Cheers");
				myNPCState = NPCState.CHEERS;
	            StartCoroutine(LerpColor(mainSprite.color, bonusColor, lerpSpeed, false));
				touched = true;
			}

		}
		
		if(collision.gameObject.tag == "NPCEater"){
			
			// Reaching the NPCEater past the left edge of the view removes the NPC through Pool.
			Despawn();

		}//end if
		
	}//end OnTriggerEnter2D

}//end NPC
