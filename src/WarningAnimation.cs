/*
 * Plays the warning text animation whenever the warning-animation event is raised.
 */
using UnityEngine;

public class WarningAnimation : MonoBehaviour {

    public Animator anim;

    private void Awake()
    {
        Observer.warningAnimationHandler += OnWarningAnimation;
    }

    private void OnWarningAnimation()
    {
        anim.Play("warningTextAnimation_Show");
    }

}//end WarningAnimation
