/*
 * Animator state behaviour that sets playback position from a float parameter each frame instead
 * of letting it advance with time.
 */
using UnityEngine;
 
public sealed class SetNormalizedTimeBehaviour : StateMachineBehaviour
{
    public string AnimationParameterToUse = string.Empty;
    private int mAnimationParameterHash;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        mAnimationParameterHash = Animator.StringToHash(AnimationParameterToUse);
        base.OnStateEnter(animator, stateInfo, layerIndex);
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Re-plays state hash 0 each frame at the normalized time read from the parameter hashed
        // on entry.
        animator.Play(0, layerIndex, animator.GetFloat(mAnimationParameterHash));
        base.OnStateUpdate(animator, stateInfo, layerIndex);
    }
}
