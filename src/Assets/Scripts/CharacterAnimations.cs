/*
 * Plays animator triggers for a character whose state other scripts set through currentState. Each
 * fixed step fires a trigger only when the state differs from the last one handled, so a state
 * held for many frames triggers once.
 */
using UnityEngine;

public class CharacterAnimations : MonoBehaviour
{
    /// <summary>
    /// Each instance's Awake overwrites this, so with several characters it refers to whichever
    /// awoke last.
    /// </summary>
    public static CharacterAnimations instance;

    Animator thisAnimator;
    public enum AnimationState
    {
        Running,
        Jumping,
        Swinning,
        Win,
        Defeated,
        None,
    }
    public AnimationState currentState;
    public AnimationState previousState;
    // Start is called before the first frame update
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Unless it is set in the Inspector, previousState starts at Running, the enum's first
        // value. None then differs, so the first fixed step fires the default case's Running
        // trigger.
        currentState = AnimationState.None;
        thisAnimator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        CharacterAnimationState();
    }

    public void CharacterAnimationState()
    {
        if (currentState != previousState)
        {
            switch(currentState)
            {
                case AnimationState.Running:
                    thisAnimator.SetTrigger("Running");
                    break;
                case AnimationState.Jumping:
                    thisAnimator.SetTrigger("Jumping");
                    break;
                case AnimationState.Swinning:
                    thisAnimator.SetTrigger("Swining");
                    break;
                case AnimationState.Win:
                    thisAnimator.SetTrigger("HipHopDance");
                    break;
                case AnimationState.Defeated:
                    thisAnimator.SetTrigger("Defeated");
                    break;

                default:
                    thisAnimator.SetTrigger("Running");
                    break;

            }
            previousState = currentState;
        }
    }
}
