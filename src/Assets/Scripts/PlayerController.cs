/*
 * Moves a runner forward along its facing each frame through a CharacterController, handling
 * ground jumps, a super jump armed by tagged ground, airborne gravity and wall jumps off tagged
 * surfaces. Collision callbacks fired during Move set flags, velocity and facing that later steps
 * read. After moving, it adds the player's straight-line distance to the ranking object onto
 * summed segment lengths from RankingSystem to get a progress value.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerController : MonoBehaviour
{
    public int rank;
    public float speed = 8.0f;
    public float jumpFroce = 6.0f;
    public float gravity = 25f;
    private Vector3 moveVector;
    /// <summary>
    /// Last frame's full move vector; while airborne its horizontal part fixes the travel
    /// direction.
    /// </summary>
    Vector3 lastMove;
    public float verticalVelocity;

    public float superJumpForce;
    private CharacterController controller;
    public GameObject playerDummy;
    public ParticleSystem runEffect;
    public bool superJumpEnable;
    public int lapsCount;

    public Transform checkPointTransform;

    GameManager gmScript;
    CharacterAnimations charAnimScript;
    public int checkPoints;
    public float distanceTravalled = 0;
    public float temp;
    public float extraDistance;
    private void Start()
    {
        controller = GetComponent<CharacterController>();
        gmScript = FindObjectOfType<GameManager>();
        charAnimScript = GetComponent<CharacterAnimations>();
        checkPointTransform = GameObject.Find("RankingSystem").transform;
    }

    private void Update()
    {
        moveVector = Vector3.zero;
        // Get a forward direction
        moveVector = transform.forward;

        if (controller.isGrounded)
        {
            charAnimScript.currentState = CharacterAnimations.AnimationState.Running;
            runEffect.gameObject.SetActive(true);
            // A small constant downward pull while grounded keeps the controller pressed to the
            // floor instead of accumulating gravity.
            verticalVelocity = -1;
            if (Input.GetMouseButtonDown(0))
            {
                // Only jump when the click is not over UI
                if (!EventSystem.current.IsPointerOverGameObject())
                {
                    verticalVelocity = jumpFroce;
                    charAnimScript.currentState = CharacterAnimations.AnimationState.Jumping;
                }
            }
            // Overrides any click jump in the same frame and keeps reapplying until the airborne
            // branch clears the flag.
            if (superJumpEnable)
            {
                verticalVelocity = superJumpForce;
            }
        }
        else
        {
            runEffect.gameObject.SetActive(false);
            verticalVelocity -= gravity * Time.deltaTime;
            // Reuses last frame's vector so steering is frozen mid-air; after a wall jump this is
            // the wall normal set in the hit callback.
            moveVector = lastMove;
            superJumpEnable = false;
        }

        // Example: speed 8 and lastMove (0, 3, 8) flatten to (0, 0, 8), normalize to (0, 0, 1) and
        // scale back to (0, 0, 8), so vertical speed never leaks into horizontal speed.
        moveVector.y = 0;
        moveVector.Normalize();
        moveVector *= speed;

        moveVector.y = verticalVelocity;
        controller.Move(moveVector * Time.deltaTime);

        // Set the vector
        lastMove = moveVector;
        // Progress is recomputed after moving: the straight-line gap first, then the checkpoint
        // segments, then their sum, which reads both.
        DistanceBetweenPlayerandCheckPoint();
        CalculatingExtraDistance();
        CalculatePosition();
    }

    /// <summary>
    /// Runs inside controller.Move in Update; a moveVector set here is copied into lastMove right
    /// after Move, and verticalVelocity carries into the next frame.
    /// </summary>
    private void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (!controller.isGrounded)
        {
            // Contains matches substrings, so any tag holding "Jump" counts; a click or Space on
            // the contact frame launches off the wall along its normal.
            if (hit.collider.tag.Contains("Jump"))
            {
                ChangeDirectionBasedOnJump(hit);
                if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
                {
                    verticalVelocity = jumpFroce;
                    moveVector = hit.normal;
                    charAnimScript.currentState = CharacterAnimations.AnimationState.Jumping;
                }
            }
            else if (hit.collider.tag.Contains("Sliding"))
            {
                ChangeDirectionBasedOnJump(hit);
            }
        }
        else if (controller.isGrounded && hit.collider.tag.Contains("SuperForce"))
        {
            superJumpEnable = true;
        }
    }

    private void ChangeDirectionBasedOnJump(ControllerColliderHit hit)
    {
        // Change the direction
        Vector3 direction = hit.normal.normalized;
        // Yaw becomes the normal's x component times 90: a normal of (1, 0, 0) faces 90 degrees,
        // (-1, 0, 0) faces -90, and x of 0 faces 0.
        transform.eulerAngles = new Vector3(0, direction.x, 0) * 90;
    }

    public void DistanceBetweenPlayerandCheckPoint()
    {
        temp = Vector3.Distance(transform.position, checkPointTransform.position);
    }

    private void CalculatingExtraDistance()
    {
        // Sums the first checkPoints segment lengths from RankingSystem, e.g. checkPoints 2 with
        // distances 10 and 15 gives 25; values outside 0 to 4 hit default and keep the previous
        // extraDistance.
        switch(checkPoints)
        {
            default:
                break;
            case 0:
                extraDistance = 0;
                break;
            case 1:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0];
                break;
            case 2:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0] + FindObjectOfType<RankingSystem>().distance[1];
                break;
            case 3:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0] + FindObjectOfType<RankingSystem>().distance[1] + FindObjectOfType<RankingSystem>().distance[2];
                break;
            case 4:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0] + FindObjectOfType<RankingSystem>().distance[1] + FindObjectOfType<RankingSystem>().distance[2] + FindObjectOfType<RankingSystem>().distance[3];
                break;
        }
    }

    private void CalculatePosition()
    {
        // Current gap to the ranking object's position plus completed segment lengths.
        distanceTravalled = temp + extraDistance;
    }
}
