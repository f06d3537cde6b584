/// <summary>
/// Holds the player's handlers, found in Awake on its own object and children.
/// ChangeFootstepHandler repeats the footstep lookup after a rig change, because
/// GetComponentInChildren skips inactive objects by default.
/// </summary>
public class PlayerGlobals : CalletorSingleton<PlayerGlobals>
{
    public CharacterMoveHandler MoveHandler;
    public CharacterAnimationHandler AnimationHandler;
    public CharacterRigHandler RigHandler;
    public FootstepHandler FootstepHandler;

    protected override void Awake()
    {
        base.Awake();

        // Cache
        MoveHandler = GetComponentInChildren<CharacterMoveHandler>();
        AnimationHandler = GetComponentInChildren<CharacterAnimationHandler>();
        RigHandler = GetComponentInChildren<CharacterRigHandler>();
        FootstepHandler = GetComponentInChildren<FootstepHandler>();
    }

    public void ChangeFootstepHandler()
    {
        FootstepHandler = GetComponentInChildren<FootstepHandler>();
    }
}
