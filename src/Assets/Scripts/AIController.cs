/*
 * Moves a computer racer with a CharacterController: each frame it runs along its facing at
 * constant horizontal speed, falls under gravity while airborne, and jumps when a forward raycast
 * or a collision meets an object whose tag contains Jump. Collision callbacks can also turn it by
 * a surface normal or arm a super jump. After moving, it refreshes distanceTravalled, the value
 * GameManager uses to rank it.
 */
using UnityEngine;

public class AIController : MonoBehaviour
{
    public float speed = 8f;
    public float jumpFroce = 8f;
    public float gravity = 25f;
    public float superJumpForce = 16f;
    /// <summary>
    /// Written each frame by GameManager: 1 goes to the racer with the largest distanceTravalled
    /// and 4 to the smallest.
    /// </summary>
    public int rank;

    Vector3 moveVector;
    Vector3 lastMove;

    public float verticalVelocity;
    CharacterController controller;
    public GameObject aiDummy;

    public ParticleSystem runEffect;

    public bool superJump;


    public int lapsCount = 0;
    CharacterAnimations charAnimScript;

    public int checkPoints;

    /// <summary>
    /// Progress measure used for ranking: the distance to the current checkpoint transform plus the
    /// summed segment lengths of checkpoints already passed.
    /// </summary>
    public float distanceTravalled;
    public float temp;
    public float extraDistance;

    public Transform checkPointTransform;
    // Start is called before the first frame update
    void Start()
    {
        controller = GetComponent<CharacterController>();
        charAnimScript = GetComponent<CharacterAnimations>();
        checkPointTransform = GameObject.Find("RankingSystem").transform;
    }

    // Update is called once per frame
    void Update()
    {
        moveVector = Vector3.zero;
        moveVector = transform.forward;
        if (controller.isGrounded)
        {
            charAnimScript.currentState = CharacterAnimations.AnimationState.Running;

            if (superJump)
            {
                // Uses up a super jump armed by OnControllerColliderHit; the flag is cleared on
                // the next airborne frame.
                verticalVelocity = superJumpForce;
            }
            runEffect.gameObject.SetActive(true);
            RayCasting();
        }
        else
        {
            // Gravity is applied per frame. With gravity 25 and a jump of 8, upward speed reaches
            // zero after 8 / 25 = 0.32 seconds.
            verticalVelocity -= gravity * Time.deltaTime;
            moveVector = lastMove;
            superJump = false;
            runEffect.gameObject.SetActive(false); 
        }
        // Normalising first makes horizontal speed always equal to speed, whatever the length or
        // vertical part of lastMove; vertical speed is added back afterwards.
        moveVector.y = 0;
        moveVector.Normalize();
        moveVector *= speed;
        moveVector.y = verticalVelocity;//持续受力
        controller.Move(moveVector * Time.deltaTime);
        lastMove = moveVector;
        DistanceBetweenPlayerandCheckPoint();
        CalculatingExtraDistance();
        CalculatePosition();
    }
    void ChangeDirectionBasedOnJump(ControllerColliderHit hit)
    {
        Vector3 collisionNormal = hit.normal.normalized;
        // Yaw becomes the normal's x component times 90 degrees: a normal of (1,0,0) turns the
        // racer to 90, (-1,0,0) turns it to -90, and a normal with no x part turns it to 0.
        transform.eulerAngles = new Vector3(0, collisionNormal.x, 0) * 90;
    }
    void RayCasting()
    {
        RaycastHit m_RaycastHit;
        if (Physics.Raycast(transform.position, transform.forward, out m_RaycastHit, 10))//返回结果存储到m_RaycastHit变量中，射线长度为10
        {
            Debug.DrawLine(transform.position, m_RaycastHit.point, Color.white);//绘制直线，以帮助确定射线是否达到预期效果
            if (m_RaycastHit.collider.tag.Contains("Jump"))
            {
                verticalVelocity = -1;
                verticalVelocity = jumpFroce;
            }
        }
    }
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Jump and Sliding contacts are handled only while airborne; on the ground, only a
        // SuperForce contact is handled.
        if (!controller.isGrounded)
        {
            if (hit.collider.tag.Contains("Jump"))
            {
                verticalVelocity = jumpFroce;
                moveVector = hit.normal;
                ChangeDirectionBasedOnJump(hit);
                charAnimScript.currentState = CharacterAnimations.AnimationState.Jumping;
            }
            else if (hit.collider.tag.Contains("Sliding"))
            {
                ChangeDirectionBasedOnJump(hit);
            }
        }
        else if (controller.isGrounded
                && hit.collider.tag.Contains("SuperForce"))
        {
            superJump = true;
        }
    }

    public void DistanceBetweenPlayerandCheckPoint()
    {
        temp = Vector3.Distance(transform.position, checkPointTransform.position);
    }
    void CalculatingExtraDistance()
    {
        // Sums the RankingSystem distance entries for the checkpoints passed; for example,
        // checkPoints 2 gives distance[0] + distance[1]. A count above 4 matches no case and
        // leaves the previous value.
        switch (checkPoints)
        {
            case 0:
                extraDistance = 0;
                break;
            case 1:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0];
                break;
            case 2:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0]
                    + FindObjectOfType<RankingSystem>().distance[1];
                break;
            case 3:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0]
                    + FindObjectOfType<RankingSystem>().distance[1]
                    + FindObjectOfType<RankingSystem>().distance[2];
                break;
            case 4:
                extraDistance = FindObjectOfType<RankingSystem>().distance[0]
                   + FindObjectOfType<RankingSystem>().distance[1]
                   + FindObjectOfType<RankingSystem>().distance[2]
                   + FindObjectOfType<RankingSystem>().distance[3];
                break;

        }
    }

    void CalculatePosition()
    {
        distanceTravalled = temp + extraDistance;
    }
}
