/*
 * Shows or hides each accessory mesh of a character model by enabling its Renderer from the flags
 * in the ChatracterWearingObjects of the nearest parent CharacterController. It reads the flags
 * once in Start, so later changes to them do not show.
 */
using UnityEngine;

public class ChracterElements : MonoBehaviour
{
    public GameObject _hat;
    public GameObject _tie;
    public GameObject _gogle;
    public GameObject _bag;
    public GameObject _girlHair;
    public GameObject _funkyHair;
    public GameObject _helmet;
    public GameObject _ribban;
    public GameObject _headPhones;
    public GameObject _horseRiderCap;
    public GameObject _suitCase;
    public GameObject _knife;
    public GameObject _smallGun;
    public GameObject _bigGun;
    ChatracterWearingObjects _characterWearing;

	// Use this for initialization
	void Start () 
    {
        // GetComponentInParent also searches this object; a CharacterController must exist in the
        // chain, and all fourteen accessory fields must be assigned for the lines below to run.
        _characterWearing = transform.GetComponentInParent<CharacterController>()._characterWearing;
        _hat.GetComponent<Renderer>().enabled = _characterWearing.hat;
        _gogle.GetComponent<Renderer>().enabled = _characterWearing.glasses;
        _tie.GetComponent<Renderer>().enabled = _characterWearing.tie;
        _bag.GetComponent<Renderer>().enabled = _characterWearing.bag;
        _girlHair.GetComponent<Renderer>().enabled = _characterWearing.girlHair;
        _funkyHair.GetComponent<Renderer>().enabled = _characterWearing.funkyhiar;
        _helmet.GetComponent<Renderer>().enabled = _characterWearing.helmet;
        _headPhones.GetComponent<Renderer>().enabled = _characterWearing.headPhone;
        _horseRiderCap.GetComponent<Renderer>().enabled = _characterWearing.horceRideHat;
        _ribban.GetComponent<Renderer>().enabled = _characterWearing.ribban;
        _suitCase.GetComponent<Renderer>().enabled = _characterWearing._suitCase;
        _knife.GetComponent<Renderer>().enabled = _characterWearing._knife;
        _smallGun.GetComponent<Renderer>().enabled = _characterWearing._smallGun;
        _bigGun.GetComponent<Renderer>().enabled = _characterWearing._bigGun;
        
       
	}
	
}
