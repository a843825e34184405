using UnityEngine;

/// <summary>
/// Slides its object between a hidden (off-screen) and a shown position: CallStart slides it in,
/// Reverse slides it out, eased each frame as SwipeScript eases.
/// </summary>
public class MoveUIBase : MonoBehaviour {

    public Vector3 _shownPosition;
    public Vector3 _hiddenPosition;

    bool moving;
    Vector3 _target;

    public void CallStart()
    {
        _target = _shownPosition;
        moving = true;
    }

    public void Reverse()
    {
        _target = _hiddenPosition;
        moving = true;
    }

	// Update is called once per frame
	void Update () {
        if (moving)
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, _target, Time.deltaTime * 5);
        }
	}
}
