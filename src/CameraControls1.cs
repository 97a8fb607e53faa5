/*
 * Orbits the camera around target with right-mouse drag and zooms the main camera's field of view
 * with the scroll wheel. Drag input adds to per-axis velocities, which are added to the
 * accumulated yaw and pitch each frame and then decay, so the view keeps drifting briefly after
 * the button is released. Drag is accepted only while the RoundManager on GameControl reports an
 * active turn.
 */
using UnityEngine;

/* Handles; Rotation, Smoothing, Zoom */
public class CameraControls1 : MonoBehaviour
{
    public float rotationSensitivity = 1;
    public Vector2 rotationLimit = new Vector2(5, 80);

    public float rotationSmoothing = 2;
    public float rotationSpeed = 0.1f;
    public float zAxisDistance = 3.0f;

    public Transform target;

    /* PRIVATE VARIABLES */
    private float xVelocity;
    private float yVelocity;

    private float xRotationAxis;
    private float yRotationAxis;

    private float minFov = 15f;
    private float maxFov = 80f;
    private float sensitivity = 25f;

    public bool enableSmoothing;
    public float yAxisLock;

    private void Start()
    {
        enableSmoothing = true;
    }

    void Update()
    {
        
        float frameTime = Time.deltaTime;

        if (Input.GetMouseButton(1) && GameObject.Find("GameControl").GetComponent<RoundManager>().RoundTimeCounter)
        {
            xVelocity += Input.GetAxis("Mouse X") * rotationSensitivity;
            yVelocity -= Input.GetAxis("Mouse Y") * rotationSensitivity;
        }

        xRotationAxis += xVelocity;
        yRotationAxis += yVelocity;

        // Clamping happens on the pitch in degrees, after rotationSpeed scales the raw axis, so
        // with the defaults it stays within 5..80 degrees.
        yRotationAxis = ClampAngleBetweenMinAndMax(yRotationAxis * rotationSpeed, rotationLimit.x, rotationLimit.y) / rotationSpeed;

        Quaternion toRotation = Quaternion.Euler(yRotationAxis * rotationSpeed, xRotationAxis * rotationSpeed, 0);
        // Places the camera zAxisDistance units behind target along the rotated forward axis, so
        // it always faces target.
        Vector3 finalPosition = toRotation * new Vector3(0, 0, -zAxisDistance) + target.position;

        transform.rotation = toRotation;
        transform.position = finalPosition;

        if (enableSmoothing == true)
        {
            // With rotationSmoothing 2 at 60 fps, t is about 0.033, so each frame removes about 3%
            // of the velocity.
            xVelocity = Mathf.Lerp(xVelocity, 0, frameTime * rotationSmoothing);
            yVelocity = Mathf.Lerp(yVelocity, 0, frameTime * rotationSmoothing);
        } else
        {
            xVelocity = 0f;
            yVelocity = 0f;
        }
       
        float fov = Camera.main.fieldOfView;
        // Positive scroll narrows the view by 25 degrees per unit of axis value, and the result is
        // clamped to 15..80.
        fov += Input.GetAxis("Mouse ScrollWheel") * -sensitivity;
        fov = Mathf.Clamp(fov, minFov, maxFov);
        Camera.main.fieldOfView = fov;

        

    }

    float ClampAngleBetweenMinAndMax(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }
}
