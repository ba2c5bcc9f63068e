/*
 * Drives a tap-to-jump player. A press while grounded invokes OnLongClick and turns the player
 * toward the tapped half of the screen. The release reads a value from the HUD gauge, and
 * FixedUpdate then turns that value into a jump force. Ground collisions restore isGrounded and
 * move the boundary object. While the player touches GroundMove, it is carried at a fixed
 * horizontal offset from the platform.
 */
using UnityEngine;
using UnityEngine.Events;

public class MyPlayerController : MonoBehaviour
{
    public UnityEvent OnLongClick;
    public GameObject HUD;
    public GameObject clound;
    public float jumpForce;
    public Rect validArea = new Rect(0, 0, 1, 1);

    private Animator animator;
    public bool lookingRight = true;
    private AudioSource jumpSE;
    private CircleGageController hudController;
    private GameObject hudInstance;
    private GameObject boundary;
    private Rigidbody2D rb2d;
    private float judgeValue = 0.0f;
    private float contactOffset = 0.0f;
    private bool isGrounded = false;
    private bool isTapButtonUp = false;
    private bool isVibration = false;
    private Vector2 minPos = Vector2.zero;
    private Vector2 maxPos = Vector2.one;

    // Start is called before the first frame update
    void Start()
    {
        if (SystemInfo.supportsVibration)
        {
            isVibration = true;
            print("振動対応");
        }
        else
        {
            isVibration = false;
            print("振動非対応");
        }

        InstantiateHUDObject();
        jumpSE = GetComponent<AudioSource>();
        rb2d = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        isGrounded = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isGrounded && Input.GetMouseButtonDown(0))
        {
            Vector2 screenPos = Input.mousePosition;

            minPos.Set(validArea.xMin * Screen.width, validArea.yMin * Screen.height);
            maxPos.Set(validArea.xMax * Screen.width, validArea.yMax * Screen.height);

            // The two ranges together cover everything from minPos.x to maxPos.x, so any press
            // inside that horizontal span invokes OnLongClick. The y position is not tested. With
            // the default validArea (0,0,1,1) on a screen 1080 wide, the span is 0–1080 and the
            // split point is 540.
            if (minPos.x <= screenPos.x && screenPos.x <= maxPos.x * 0.5 ||
            maxPos.x * 0.5 <= screenPos.x && screenPos.x <= maxPos.x)
            {
                OnLongClick.Invoke();
            }
            // A press in the left part turns the player to face left; any other press turns it to
            // face right.
            if (minPos.x <= screenPos.x && screenPos.x <= maxPos.x * 0.5f)
            {
                if (lookingRight)
                {
                    Flip();
                }
            }
            else
            {
                if (!lookingRight)
                {
                    Flip();
                }
            }
        }
        // Clearing isGrounded here means a second release does nothing until the next ground
        // collision sets the flag again.
        if (Input.GetMouseButtonUp(0) && isGrounded)
        {
            isTapButtonUp = true;
            jumpSE.Play();
            judgeValue = hudController.LoopStop();
            isGrounded = false;
            // The gauge stays visible for 0.2 s after release, and only then is it reset and
            // hidden.
            Invoke("HUDEnd", 0.2f);
        }
    }

    void FixedUpdate()
    {
        // The flag carries the release from Update to the physics step, so the force is applied
        // exactly once and the flag is then cleared.
        if (isTapButtonUp)
        {
            animator.SetBool("Jumping", true);
            // Example with jumpForce 300 and gauge value 0.1: the value is clamped to 0.2, giving
            // a force of (±60, 300). The sign comes from localScale.x, which Flip toggles.
            // Vertical force is always the full jumpForce.
            judgeValue = Mathf.Clamp(judgeValue, 0.2f, 1.0f);
            rb2d.AddForce(new Vector2(jumpForce * Mathf.Sign(transform.localScale.x) * judgeValue, jumpForce));
            isTapButtonUp = false;
        }
    }

    /// <summary>
    /// 左右反転
    /// </summary>
    public void Flip()
    {
        lookingRight = !lookingRight;
        Vector2 localScale = transform.localScale;
        localScale.x *= -1;
        transform.localScale = localScale;
    }

    /// <summary>
    /// HUDを起動させる
    /// </summary>
    public void HUDStart()
    {
        hudInstance.SetActive(true);
        hudController.LoopStart();
    }

    /// <summary>
    /// HUDを終了させる
    /// </summary>
    public void HUDEnd()
    {
        // The activeSelf check lets HUDEnd be called when the gauge is already hidden without
        // resetting it a second time.
        if (hudInstance.activeSelf)
        {
            hudController.Init();
            hudInstance.SetActive(false);
        }
    }

    /// <summary>
    /// 可動範囲のオブジェクトを登録
    /// </summary>
    /// <param name="obj">オブジェクトを渡す</param>
    public void SetBoundary(GameObject obj)
    {
        boundary = obj;
    }

    /// <summary>
    /// Playerの当たり判定
    /// </summary>
    /// <param name="collision">2D当たり判定</param>
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Every collision vibrates the device (if supported) and spawns the cloud effect, whatever
        // was hit.
        if (isVibration)
        {
            Handheld.Vibrate();
        }

        Instantiate(clound, transform.position, transform.rotation);

        if (collision.gameObject.CompareTag("GroundStart"))
        {
            // SetBoundary must have been called before the first ground contact, otherwise
            // boundary is null here. The boundary is moved to x 0 at the player's height.
            boundary.transform.position = new Vector3(0, transform.position.y, 0);
            isGrounded = true;
            rb2d.velocity = Vector2.zero;
        }
        if (collision.gameObject.CompareTag("Ground"))
        {
            contactOffset = collision.gameObject.transform.position.x - transform.position.x;
            boundary.transform.position = new Vector3(0, transform.position.y, 0);
            isGrounded = true;
            rb2d.velocity = Vector2.zero;
        }
        if (collision.gameObject.CompareTag("GroundMove"))
        {
            // Example: platform at x 2 and player at x 1.5 give an offset of 0.5. GroundStart does
            // not update this offset.
            contactOffset = collision.gameObject.transform.position.x - transform.position.x;
            boundary.transform.position = new Vector3(0, transform.position.y, 0);
            isGrounded = true;
            rb2d.velocity = Vector2.zero;
        }

        animator.SetBool("Jumping", false);
    }

    /// <summary>
    /// Playerが地面に触れている間の処理
    /// </summary>
    /// <param name="collision">2D当たり判定</param>
    void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("GroundMove"))
        {
            // If the platform moves to x 3, the player is placed at 2.5, so it rides along with
            // the platform.
            transform.position = new Vector3(
                collision.gameObject.transform.position.x - contactOffset,
                transform.position.y,
                transform.position.z
            );
        }
    }

    void InstantiateHUDObject()
    {
        hudInstance = Instantiate(HUD, HUD.transform.position, HUD.transform.rotation);
        // The first CircleGageController found in the HUD's children is used; if there is none,
        // indexing the empty array throws.
        hudController = hudInstance.GetComponentsInChildren<CircleGageController>()[0];
        hudInstance.SetActive(false);
    }
}
