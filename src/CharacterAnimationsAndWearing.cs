/*
 * Two serializable classes of public flags: one records which animation states a character is in,
 * the other which wearable or carried objects it shows. Because they are serializable, their
 * fields can be set in the Unity inspector when a component holds them as fields.
 */
using UnityEngine;

///<summary>
///its group of classes that contain animation values and wearable object values
///</summary>
[System.Serializable]
public class ChatracterAnimations{
	
	public bool run;
	public bool walk;
	public bool dead;
	public bool idle;
	public bool dancing;
	public bool sitting;
	public bool crouch;
	public bool climbingRope;
	public bool shoot;
	public bool withGun;
	public bool psycoRun;
    public bool slowRun;
    public bool sitOnRoad;
    public bool yelling;
    public bool talkingOnPhone;
    public bool girlTalking;
    public bool tellingSecret;
    public bool hanging;
    public bool hide;
	/// <summary>
	/// This is the only integer here; nothing in this class ties it to the dead flag.
	/// </summary>
	public int deadNumber;
}

[System.Serializable]
public class ChatracterWearingObjects{
	
	public bool hat;
	public bool glasses;
	public bool tie;
	public bool bag;
	public bool girlHair;
	public bool horceRideHat;
	public bool funkyhiar;
	public bool helmet;
    public bool ribban;
    public bool headPhone;
    public bool _suitCase;
    public bool _knife;
	public bool _smallGun;
	public bool _bigGun;
}
