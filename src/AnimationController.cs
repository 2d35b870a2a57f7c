/*
 * Routes movement, jump, water, death, trampoline, roll, attack and hit events to one Animator
 * under fixed parameter names, and reads back its JumpCurve float; the animator is taken from the
 * Inspector or, if left empty, from this object in Awake.
 */
using UnityEngine;

/// <summary>
/// Sets the player's Animator parameters. Each method sets the parameter its name says.
/// </summary>
public class AnimationController : MonoBehaviour
{
    public Animator animator;

    void Awake()
    {
        // Looked up only when none was assigned; every method below assumes an animator is
        // present.
        if (!animator)
            animator = GetComponent<Animator>();
    }

    public void SetMovement(float x, float y)
    {
        animator.SetFloat("JoystickFactorX", x);
        // The y value goes to the parameter without the X suffix.
        animator.SetFloat("JoystickFactor", y);
    }

    public void Jump()
    {
        animator.SetTrigger("Jump");
    }

    public void SetWater(float value)
    {
        animator.SetFloat("Water", value);
    }

    public void Enable_Death()
    {
        animator.SetBool("Death", true);
    }

    public void Disable_Death()
    {
        animator.SetBool("Death", false);
    }

    public void Enable_TrampolineUp()
    {
        animator.SetBool("TrampolineUp", true);
    }

    public void Disable_TrampolineUp()
    {
        animator.SetBool("TrampolineUp", false);
    }

    /// <summary>
    /// Unlike TrampolineUp, this is a trigger, so it fires once and needs no matching Disable.
    /// </summary>
    public void Enable_TrampolineDown()
    {
        animator.SetTrigger("TrampolineDown");
    }

    public void Enable_RollUp()
    {
        animator.SetBool("RollUp", true);
    }

    public void Disable_RollUp()
    {
        animator.SetBool("RollUp", false);
    }

    /// <summary>
    /// The integer Random.Range excludes max, so (1, 6) picks attack 1 to 5.
    /// </summary>
    public void SetRandomAttack(int min, int max)
    {
        animator.SetInteger("Attack", Random.Range(min, max));
    }

    public void Set_InAirTongue()
    {
        animator.SetTrigger("InAirTongue");
    }

    public void GotHit()
    {
        animator.SetTrigger("GotHit");
    }

    public float GetJumpCurve()
    {
        return animator.GetFloat("JumpCurve");
    }
}
