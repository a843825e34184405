/*
 * Aims the camera by mouse, accelerometer or touch drag, and eases its field of view toward a
 * static target that Z toggles between 40 and a zoom value. Each frame the input updates rotationX
 * (yaw) and rotationY (pitch) within limits, a smoothed copy follows them, and a tiny sine sway is
 * added before the result is written to the local Euler angles. The static _targetFieldOfView is
 * shared with Bullet, which picks its offset table by it, and the field-of-view kick from shooting
 * is undone here by the easing.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    /// <summary>
    /// control the Mouse for desktop
    /// </summary>
    public float _minXAngle;
    public float _maxXAngle;
    public float _minYAngle;
    public float _maxYAngle;

    public float sensitivityX;
    public float sensitivityY;
    Camera _targetCamera;
    /// <summary>
    /// Static, so every instance and Bullet see one value; 40 is the unzoomed view.
    /// </summary>
    public static float _targetFieldOfView;
    public static float speed;
    public float rotationY;
    public float rotationX;
    Vector3 firstPoint;
    Vector3 secondPoint;
    Vector3 FinalRotWithLerp;
    float extraXVal;
    float extraYVal;
    /// <summary>
    /// Rotation captured when a touch starts; a drag sets the rotation to this plus the scaled
    /// finger movement rather than adding up per-frame deltas.
    /// </summary>
    float xTemp, yTemp;
    float downTime;
    float fingerId;
    float scopeVal;
    float tempRotationY;
    float tempRotationX;

    bool zoomMode;
    public int _targetZoomVal;
	// Use this for initialization
	void Start () 
    {
        transform.localEulerAngles = new Vector3(-rotationY + extraXVal, rotationX + extraYVal, 0);
        // The mouse accumulators and the eased aim start from that rotation.
        tempRotationX = FinalRotWithLerp.x = rotationX;
        tempRotationY = FinalRotWithLerp.y = rotationY;
        _targetFieldOfView = 40;
        speed = 20;
        _targetCamera = GetComponent<Camera>();
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        // While paused, neither the zoom nor the aim changes.
        if (Time.timeScale == 0)
        {
            return;
        }

        // The field of view still eases when the game is not playing, but aiming stops.
        SetFieldOfView();
        if (GameManager._manager._status != GameManager.GameStatus.playing)
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Z))
        {
            ZoomCamera();
        }
        if (!GameManager._manager.forMobile)
        {
            // The accumulators are never clamped, so after pushing past a limit the mouse must
            // travel back the same distance before the view moves again.
            tempRotationX += Input.GetAxis("Mouse X") * sensitivityX;
            tempRotationY += Input.GetAxis("Mouse Y") * sensitivityY;
            rotationX = Mathf.Clamp(tempRotationX, _minXAngle, _maxXAngle);
            rotationY = Mathf.Clamp(tempRotationY, _minYAngle, _maxYAngle);
            // Sensitivity scales with zoom: 5 at a field of view of 40, 2.5 at 20; it is set after
            // use, so a zoom change takes effect on the next frame.
            sensitivityX = 5 * _targetFieldOfView / 40f;
            sensitivityY = 5 * _targetFieldOfView / 40f;
        }
        else
        {
            if (GameManager._manager.acclometer)
            {
                sensitivityX = 5 * _targetFieldOfView / 40f;
                sensitivityY = 5 * _targetFieldOfView / 40f;
                rotationX += Input.acceleration.x * sensitivityX/5;
                // Adds a fixed 0.35 to the y tilt before scaling.
                rotationY += (Input.acceleration.y + 0.35f)  * sensitivityY/5 ;
                // On mobile both limits are shifted by field of view / 20, e.g. by 2 degrees at
                // 40.
                rotationX = Mathf.Clamp(rotationX, _minXAngle + _targetFieldOfView/20, _maxXAngle + _targetFieldOfView / 20);
                rotationY = Mathf.Clamp(rotationY, _minYAngle + _targetFieldOfView / 20, _maxYAngle + _targetFieldOfView / 20); 
            }
            else
            {
                if (Input.touches.Length > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        fingerId = Input.GetTouch(0).fingerId;

                        firstPoint = Input.GetTouch(0).position;
                        xTemp = rotationX;
                        yTemp = rotationY;
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        if (fingerId == Input.GetTouch(0).fingerId)
                        {
                            secondPoint = Input.GetTouch(0).position;
                            // A drag across the full screen width turns 180 degrees at field of
                            // view 40 and 90 at 20; the full height gives 90 degrees of pitch at
                            // 40.
                            float X = xTemp + (secondPoint.x - firstPoint.x) * 180 / Screen.width * (_targetFieldOfView / 40f);
                            float Y = yTemp + (secondPoint.y - firstPoint.y) * 90 / Screen.height * (_targetFieldOfView / 40f);

                            rotationX = Mathf.Clamp(X, _minXAngle + _targetFieldOfView / 20, _maxXAngle + _targetFieldOfView / 20);
                            rotationY = Mathf.Clamp(Y, _minYAngle + _targetFieldOfView / 20, _maxYAngle + _targetFieldOfView / 20);
                        }

                    }
                }
            }
        }

        extraXVal = Mathf.Sin(Time.time) / 100;
        extraYVal = Mathf.Cos(Time.time) / 100;

        // Closes a fraction deltaTime*2 of the remaining gap each frame, e.g. about 3% at 60 fps,
        // so the view trails the input smoothly.
        FinalRotWithLerp.x = Mathf.Lerp(FinalRotWithLerp.x, rotationX , Time.deltaTime * 2);
        FinalRotWithLerp.y = Mathf.Lerp(FinalRotWithLerp.y, rotationY , Time.deltaTime * 2);
        FinalRotWithLerp.z = 0;

        // Only accelerometer aiming on mobile uses the raw rotation, without smoothing or sway.
        if (!GameManager._manager.acclometer || !GameManager._manager.forMobile)
        {
            // Pitch is the negated rotationY because a positive X Euler angle tilts the camera
            // down.
            transform.localEulerAngles = new Vector3(-FinalRotWithLerp.y + extraXVal, FinalRotWithLerp.x + extraYVal, 0);
        }
        else 
        {
            transform.localEulerAngles = new Vector3( -rotationY, rotationX, 0);
        }
	}

    /// <summary>
    /// Restarts a drag from the current touch and rotation; it acts only when exactly one finger is
    /// down.
    /// </summary>
    public void SetTouchPosition()
    {
        if (Input.touches.Length == 1)
        {
            firstPoint = Input.GetTouch(0).position;
            xTemp = rotationX;
            yTemp = rotationY;
            downTime = Time.time;
        }
    }

    void SetFieldOfView()
    {
        if (_targetFieldOfView != _targetCamera.fieldOfView)
        {
            // Steps by speed * deltaTime (20 degrees per second by default) until within 1 degree,
            // then snaps, e.g. 40 to 20 takes about one second.
            if (_targetCamera.fieldOfView > _targetFieldOfView + 1)
            {
                _targetCamera.fieldOfView -= Time.deltaTime * speed;
            }
            else if (_targetCamera.fieldOfView < _targetFieldOfView - 1)
            {
                _targetCamera.fieldOfView += Time.deltaTime * speed;
            }
            else
            {
                _targetCamera.fieldOfView = _targetFieldOfView;
            }
        }
    }
    /// <summary>
    /// Each call toggles between _targetZoomVal and 40.
    /// </summary>
    void ZoomCamera()
    {
        if (!zoomMode)
        {
            zoomMode = true;
            _targetFieldOfView = _targetZoomVal;
        }
        else
        {
            zoomMode = false;
            _targetFieldOfView = 40;
        }
    }

}
