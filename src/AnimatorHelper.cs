/*
 * Fires one of three fixed triggers, Die, Fight or Idle, on the given animator; a null animator
 * throws NullReferenceException.
 */
using UnityEngine;

public static class AnimatorHelper
{
    public static void SetDieTrigger(Animator animator)
    {
        animator.SetTrigger("Die");
    }

    public static void SetFightTrigger(Animator animator)
    {
        animator.SetTrigger("Fight");
    }

    public static void SetIdleTrigger(Animator animator)
    {
        animator.SetTrigger("Idle");
    }
}
