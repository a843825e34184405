/*
 * Test rig for shot offsets: on start it looks up two offsets by the inspector strings forX and
 * forY, and each click casts a ray bent by them and places the _quad prefab where it lands.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletTest : MonoBehaviour
{
    public GameObject _quad;
    public float x;
    public float y;
    public string forX,forY;
    public Dictionary<string, float> _windVal = new Dictionary<string, float>();

    void Start()
    {
        _windVal.Add("500M", 0.04f);
        _windVal.Add("1000M", 0.06f);
        _windVal.Add("1500M", 0.08f);
        _windVal.Add("10Wind", 0.04f);
        _windVal.Add("20Wind", 0.06f);
        _windVal.Add("30Wind", 0.08f);
        _windVal.Add("-10Wind", -0.04f);
        _windVal.Add("-20Wind", -0.06f);
        _windVal.Add("-30Wind", -0.08f);


        // TryGetValue writes 0 to the out field when the key is missing, so an unmatched string
        // resets the inspector value; keys here end in "Wind" rather than "W".
        if (_windVal.TryGetValue(forX, out y))
        {
            Debug.Log("YVAl - " + y);
        }
        if (_windVal.TryGetValue(forY, out x))
        {
            Debug.Log("XVAL - " + x);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            ShootBullet();
        }
    }

    public void ShootBullet()
    {

        RaycastHit hit;

        // Unlike Bullet, y is added rather than subtracted, so a positive value raises the ray;
        // the range is 1500 units.
        if (Physics.Raycast(transform.position, transform.forward + new Vector3(x, y, 0), out hit, 1500))
        {
            Debug.Log(transform.forward);
            // The marker is placed 0.5 units toward world negative Z from the hit point.
            Instantiate(_quad, hit.point - new Vector3(0f, 0f, 0.5f), Quaternion.identity);
        }
    }
}
