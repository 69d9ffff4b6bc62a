/*
 * Plays the Start-bool animation only when the animator is in its Idle state. Further Play calls
 * are ignored until AnimationFinishEvent clears the flag and the bool.
 */
using UnityEngine;

public class RoadAnimator : MonoBehaviour
{
    public int UpIndex;
    Animator animator;
    int idleStateHash;
    int startId;
    bool animationOn;

    void Start()
    {
        idleStateHash = Animator.StringToHash("Base Layer.Idle");
        startId = Animator.StringToHash("Start");
        animator = GetComponent<Animator>();
    }

    public void Play()
    {
        if (animationOn)
        {
            return;
        }

        // A Play call made outside Idle is dropped, not queued.
        if (animator.GetCurrentAnimatorStateInfo(0).fullPathHash == idleStateHash)
        {
            animator.SetBool(startId, true);
            animationOn = true;
        }
    }

    /// <summary>
    /// Resetting the bool lets the animator leave the played state, and clearing the flag lets the
    /// next Play start it again.
    /// </summary>
    public void AnimationFinishEvent()
    {
        animationOn = false;
        animator.SetBool(startId, false);
    }
}
