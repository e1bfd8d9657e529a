/*
 * First-person controller. Update reads the mouse look and movement input and works out the
 * velocities; FixedUpdate applies them through the CharacterController. A hidden child compass
 * transform carries only the yaw, so movement turns with horizontal look but not with pitch.
 * Freezing stops both look and movement, while death stops only look. Vertical speed carries over
 * between frames for gravity, a jump and one mid-air double jump.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public static PlayerController instance;

    // Input & Movement Variables
    public float lookSensitivityX = 1f;
    public float lookSensitivityY = 1f;
    public float movementSpeed = 12f;
    public float shiftSpeedMultiplier = .5f;
    Vector2 movementInputXY;

    // Jump Variables
    public float fallSpeed = 80f;
    public float maxFallSpeed = 512f;
    public float jumpForce = 20f;
    public float doubleJumpForce = 20f;
    public bool doubleJump = true;
    float playerYVelocity;
    bool onDoubleJump;

    Vector2 camRot;

    // Components
    Camera cam;
    CharacterController cc;
    Transform compass;

    // Death
    public bool isDead;

    // EndingRotation
    float x_min = 1;
    float x_max = 26;
    bool useEndingClamp;

    void Awake()
    {
        instance = this;
    }

    public void Ending_ClampLook()
    {
        useEndingClamp = true;
    }

    void Start()
    {
        cc = GetComponent<CharacterController>();
        cam = transform.GetComponentInChildren<Camera>();
        // Yaw and pitch start from the camera's placed rotation so the view does not snap on the
        // first frame. Pitch is stored negated to match the -camRot.y used below, and an upward
        // tilt (euler pitch near 360) is brought back to a small positive value.
        camRot.x = cam.transform.rotation.eulerAngles.y;
        camRot.y = -cam.transform.rotation.eulerAngles.x;
        if (camRot.y < -180f) { camRot.y += 360f; }

        // The compass is placed at the camera and given only the yaw, so it turns input into world
        // directions that stay level.
        compass = new GameObject().transform;
        compass.name = "compass";
        compass.parent = this.transform;
        compass.position = cam.transform.position;
    }

    void Update()
    {

        if (!frozen)
        {

            if (!isDead)
            {

                // Camera Rotation
                camRot.x += Input.GetAxis("Mouse X") * lookSensitivityX;
                camRot.y += Input.GetAxis("Mouse Y") * lookSensitivityY;
                // Pitch is clamped to 80 degrees up or down.
                camRot.y = Mathf.Clamp(camRot.y, -80f, 80f);

                // Yaw adds up without wrapping, so in the ending the clamp applies to the raw
                // total, not to an angle reduced to 0..360.
                if (useEndingClamp) { camRot.x = Mathf.Clamp(camRot.x, x_min, x_max); }
                // Pitch is negated here, so upward mouse movement gives a negative euler x, which
                // tilts the camera up.
                cam.transform.rotation = Quaternion.Euler(-camRot.y, camRot.x, 0);
                compass.rotation = Quaternion.Euler(0f, camRot.x, 0f);
            }
        }
        //Movement
        movementInputXY = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        // The clamp stops diagonal input from being faster: (1,1) becomes about (0.71,0.71) before
        // it is scaled by movementSpeed.
        movementInputXY = Vector2.ClampMagnitude(movementInputXY, 1f);
        movementInputXY *= movementSpeed;
        // At the default 0.5, holding Shift halves the speed, for example from 12 to 6.
        if (Input.GetKey(KeyCode.LeftShift)) { movementInputXY *= shiftSpeedMultiplier; }

        // Compass
        Vector3 newDir = compass.TransformDirection(new Vector3(movementInputXY.x, 0, movementInputXY.y));
        movementInputXY.x = newDir.x;
        movementInputXY.y = newDir.z;

        // Jump
        if (!cc.isGrounded)
        {
            playerYVelocity -= fallSpeed * Time.deltaTime;
            if (playerYVelocity < -maxFallSpeed) { playerYVelocity = -maxFallSpeed; }
        }
        else
        {
            // A small constant downward speed keeps the controller pressed to the ground, so
            // isGrounded stays true while walking.
            playerYVelocity = -10f;
            // A ground jump arms onDoubleJump, which allows one extra jump in the air.
            if (Input.GetKeyDown(KeyCode.Space)) { playerYVelocity = jumpForce; onDoubleJump = true; }
        }



        // isGrounded has not changed since the ground check above, so the same Space press cannot
        // also fire the double jump.
        if (!cc.isGrounded)
        {
            if(Input.GetKeyDown(KeyCode.Space))
                if (doubleJump)
                    if (onDoubleJump)
                    {
                        onDoubleJump = false;
                        playerYVelocity = doubleJumpForce;
                    }


            // Hitting a ceiling cancels any upward speed and uses up the double jump.
            if ((cc.collisionFlags & CollisionFlags.Above) != 0)
            {
                if (playerYVelocity > 0) { playerYVelocity = -1f; }
                onDoubleJump = false;
            }
        }
    }

    void FixedUpdate()
    {

        if (frozen)
        {
            return;
        }

        //Move
        cc.Move(new Vector3(movementInputXY.x, playerYVelocity, movementInputXY.y) * Time.deltaTime);
    }

    bool frozen;
    public void FreezePlayer(bool state)
    {
        frozen = state;
    }
}
