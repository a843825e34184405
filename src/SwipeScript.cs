/*
 * Scrolls this object vertically with touch or mouse drags. It keeps the target height between
 * _min and _max and eases toward it each frame.
 */
using UnityEngine;

public class SwipeScript : MonoBehaviour {

    GameObject _target;

    public float _min;
    public float _max;

    Vector3 _targetVal;
	// Use this for initialization
	void Start () {
        _target = this.gameObject;
        _targetVal = this.transform.position;
        // The target starts at _min, so the object first eases to the bottom of its range.
        _targetVal.y = _min;
	}
	
	// Update is called once per frame
	void Update () {

        if (StaticVariables.forMobile)
        {
            for (int i = 0 ; i < Input.touchCount ; i++)
            {
                
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {

                }
                //Move finger by finger
                if (Input.GetTouch(i).phase == TouchPhase.Moved)
                {
                    // Every moving finger adds its own vertical delta, so two fingers dragging
                    // together move twice as far.
                    _targetVal.y += Input.GetTouch(i).deltaPosition.y * Time.deltaTime;
                    
                }
                //Detects when a touch is Canceled.
                if (Input.GetTouch(i).phase == TouchPhase.Canceled)
                {
                    
                }
            }
            
        }
       
       else 
        {
            if ( Input.GetMouseButtonDown ( 0 ) )
            {

            }
            if ( Input.GetMouseButton ( 0 ) )
            {
                _targetVal.y += Input.GetAxis ( "Mouse Y" ) * Time.deltaTime;
              
            }
            if ( Input.GetMouseButtonUp ( 0 ) )
            {

            }
        }
        _targetVal.y = Mathf.Clamp ( _targetVal.y, _min, _max );
        // Interpolating by deltaTime times 2 closes a fraction of the gap each frame, about 3% at
        // 60 frames per second, so motion slows near the target.
        transform.position = Vector3.Lerp ( transform.position, _targetVal, Time.deltaTime * 2 );
	}
}
