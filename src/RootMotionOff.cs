/*
 * Turns root motion off while the animator is in the attached state and turns it back on when the
 * state exits.
 */
using UnityEngine;

public class RootMotionOff : StateMachineBehaviour {
    public float ColliderTestTime;


    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.applyRootMotion = false;
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.applyRootMotion = true;
    }
}
