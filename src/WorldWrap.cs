/*
 * Wraps the player horizontally. When the player's x leaves this object's box collider on either
 * side, the player is moved by one box width to the far side. The movement handler's NavMesh
 * destination is then shifted by how far it lay past the edge crossed, followed by an acceleration
 * boost. The static helpers test and clamp positions against a fixed NPC area spanning x from
 * -12.5 to 12.5.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class WorldWrap : CalletorSingleton<WorldWrap>
{
    [SerializeField]
    private Transform _PlayerTransform;
   
    private BoxCollider mBoxCollider;
    private Rect mBoundingRectangle;

    /// <summary>
    /// NPC area corners: x from -12.5 to 12.5, y from -1 to 1, z from -34 to 34. Only x is used by
    /// the horizontal tests.
    /// </summary>
    private static readonly Vector3 MINIMUM_NPC_WORLD_POSITION = new Vector3(-12.5f, -1, -34);
    private static readonly Vector3 MAXIMUM_NPC_WORLD_POSITION = new Vector3(12.5f, 1, 34);
    private CharacterMoveHandler mMovementHandler;



    protected override void Awake()
    {
        base.Awake();

        mBoxCollider = GetComponent<BoxCollider>();

        mMovementHandler = _PlayerTransform.GetComponent<CharacterMoveHandler>();
    }

    private void Update()
    {
        CheckLatitude();
    }

    public static bool IsHorizontallyInsideNPCBounds(Vector3 position)
    {
        return position.x >= MINIMUM_NPC_WORLD_POSITION.x && position.x <= MAXIMUM_NPC_WORLD_POSITION.x;
    }

    public static bool IsHorizontallyOutsideNPCBounds(Vector3 position)
    {
        return !IsHorizontallyInsideNPCBounds(position);
    }

    public static Vector3 ClampToValidNpcWorldPosition(Vector3 destination)
    {
        // Both corners go to the Vector3 Clamp extension, so all three axes are passed, not only
        // x.
        return destination.Clamp(MINIMUM_NPC_WORLD_POSITION, MAXIMUM_NPC_WORLD_POSITION);
    }

    private void CheckLatitude()
    {
        // Runs every frame, and only x is checked; leaving through the z or y sides does nothing.
        if (_PlayerTransform.position.x > mBoxCollider.bounds.max.x)
        {
            WarpToTheEast(_PlayerTransform);
        }
        else if (_PlayerTransform.position.x < mBoxCollider.bounds.min.x)
        {
            WarpToTheWest(_PlayerTransform);
        }
    }

    private void WarpToTheEast(Transform playerTransform)
    {
        Vector3 position = playerTransform.position;
   
        float width = mBoxCollider.bounds.size.x;
        // For bounds from -50 to 50 (width 100), a player at x 51 is moved to x -49.
        position -= new Vector3(width, 0, 0);
        // The adjustment is how far the destination lies past the right edge; a destination at 60
        // with max 50 gives 10.
        Vector3 adjustment = new Vector3(mMovementHandler.CurrentDestination.x - mBoxCollider.bounds.max.x,0,0);
        WarpTo(playerTransform, position, adjustment);
    }

    private void WarpToTheWest(Transform playerTransform)
    {
        Vector3 position = playerTransform.position;

        float width = mBoxCollider.bounds.size.x;
        position += new Vector3(width, 0, 0);
        Vector3 adjustment = new Vector3(mMovementHandler.CurrentDestination.x - mBoxCollider.bounds.min.x, 0, 0);
        WarpTo(playerTransform, position, adjustment);
    }

    private void WarpTo(Transform playerTransform, Vector3 position, Vector3 adjustment)
    {
        // Moves the player first, then hands over the destination offset, then applies the
        // acceleration boost.
        mMovementHandler.WarpTo(position);
        mMovementHandler.AdjustNavMeshAgentDestination(adjustment);
        mMovementHandler.AccelerationBoost();
    }
}
