/*
 * Animator state behaviours: one announces the game has loaded, the other resets Observer handlers
 * and reloads the current scene.
 */
using UnityEngine;

public class OnGameLoaded : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Observer.OnGameLoaded();
    }
}

public class OnGameReset : StateMachineBehaviour
{
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Runs before the reload, whose new components subscribe again in Awake.
        Observer.ResetHandlers();
        Application.LoadLevel(Application.loadedLevel);
    }
}
