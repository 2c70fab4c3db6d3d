/*
 * Turns this object by dragging the first touch over the left part of the screen, unless the
 * referenced PlayerRotation is paused. Each frame the touch's movement, scaled by sensitivity, is
 * added to accumulated yaw and pitch angles, which are clamped and applied on top of the rotation
 * captured in Start. RotationAxes selects whether yaw, pitch or both are driven.
 */
using UnityEngine;

public class MouseLock : MonoBehaviour
{

    public RotationAxes axes = RotationAxes.MouseXAndY;

    public float sensitivityX = .5f;
    public float sensitivityY = .5f;
    public float minimumX = -360f;
    public float maximumX = 360f;
    public float minimumY = -20f;
    public float maximumY = 20f;
    public float rotationX = 0f;
    public float rotationY = 0f;
    public Quaternion originalRotation;
    public PlayerRotation SPlayerRotation;


    private Rect rectRotate;

    void Awake()
    {
        // The drag area is the left 85% of the screen at full height, so touches in the right 15%
        // never turn the view. The size is cached in Awake.
        rectRotate = new Rect(0, 0, Screen.width - Screen.width * 0.15f, Screen.height);


    }



    // Update is called once per frame
    void Update()
    {
        if (SPlayerRotation.isPause == false)
       {
            // Only touch 0 is read, and its position is checked every frame, so rotation pauses
            // while that finger is in the right 15% strip.
            if (Input.touchCount > 0 && rectRotate.Contains(Input.GetTouch(0).position))
            {
                if (axes == RotationAxes.MouseXAndY)
                {
                    // A 40-pixel horizontal move at sensitivity 0.5 adds 20 degrees of yaw.
                    rotationX += Input.GetTouch(0).deltaPosition.x * sensitivityX;
                    rotationY += Input.GetTouch(0).deltaPosition.y * sensitivityY;
                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                    var xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    // Rotating about -right equals the negated angle about right used in the
                    // MouseY branch, so both branches pitch the same way for the same drag.
                    var yQuaternion = Quaternion.AngleAxis(rotationY, -Vector3.right);
                    // Yaw is applied before pitch, both relative to the starting rotation rather
                    // than the previous frame.
                    transform.localRotation = originalRotation * xQuaternion * yQuaternion;
                }
                else if (axes == RotationAxes.MouseX)
                {
                    rotationX += Input.GetTouch(0).deltaPosition.x * sensitivityX;
                    rotationX = ClampAngle(rotationX, minimumX, maximumX);
                    var xQuaternion = Quaternion.AngleAxis(rotationX, Vector3.up);
                    transform.localRotation = originalRotation * xQuaternion;
                }
                else
                {
                    rotationY += Input.GetTouch(0).deltaPosition.y * sensitivityY;
                    rotationY = ClampAngle(rotationY, minimumY, maximumY);
                    var yQuaternion = Quaternion.AngleAxis(-rotationY, Vector3.right);
                    transform.localRotation = originalRotation * yQuaternion;

                }
            }
         }
    }

    void Start()
    {
        // Freezing rotation keeps physics from turning the body against the touch-driven rotation.
        if (this.rigidbody)
        {
            this.rigidbody.freezeRotation = true;

        }
        // All later rotations are composed onto this pose, so it must be captured before any drag.
        originalRotation = transform.localRotation;
    }

    /// <summary>
    /// Wraps once by 360 and then clamps; with limits of -20 and 20, an angle of 370 becomes 10 and
    /// 25 becomes 20. The accumulators hold the clamped value, so they never grow past the limits.
    /// </summary>
    public virtual float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360)
            angle += 360;
        if (angle > 360)
            angle -= 360;
        return Mathf.Clamp(angle, min, max);
    }

   

}

public enum RotationAxes
{
    MouseXAndY,
    MouseX,
    MouseY
}
