/*
 * Fires a hitscan shot from this object's position when the player clicks (desktop only) or
 * presses F. The ray is bent by wind and distance offsets read from lookup tables: one table at
 * the normal field of view and a smaller one when zoomed, keyed by the shared wind and distance
 * strings. A shot that hits anything starts a reload cooldown and a field-of-view kick. An
 * enemy-tagged hit is sent Dead, a second ray is cast onward to look for another enemy, and in
 * one-bullet mode the level fails if none was found.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bullet : MonoBehaviour
{

    public float x;
    public float y;
    public GameObject _quad;
    public float bulletReloadTime;
    /// <summary>
    /// Cleared by a shot that hits something and restored by AfterShoot after bulletReloadTime
    /// seconds; a ray that hits nothing leaves it true, so misses have no cooldown.
    /// </summary>
    bool shootReady;

    /// <summary>
    /// Offsets used at the normal field of view; keys are a wind value plus "W" and a distance plus
    /// "M", e.g. "20W" gives 0.15 sideways and "1000M" gives 0.15 downward.
    /// </summary>
    public Dictionary<string, float> _windVal = new Dictionary<string, float>();
    /// <summary>
    /// Offsets used when zoomed, two fifths of the normal ones for 500, 10 and their multiples
    /// shown, e.g. "20W" gives 0.06 instead of 0.15.
    /// </summary>
    public Dictionary<string, float> _windVal1 = new Dictionary<string, float>();
    void Start()
    {
        _windVal.Add("0M", 0);
        _windVal.Add("0W", 0);
        _windVal.Add("500M", 0.1f);
        _windVal.Add("1000M", 0.15f);
        _windVal.Add("1500M", 0.20f);
        _windVal.Add("10W", 0.1f);
        _windVal.Add("20W", 0.15f);
        _windVal.Add("30W", 0.20f);
        _windVal.Add("-10W", -0.1f);
        _windVal.Add("-20W", -0.15f);
        _windVal.Add("-30W", -0.20f);
        _windVal1.Add("0M", 0);
        _windVal1.Add("0W", 0);
        _windVal1.Add("500M", 0.04f);
        _windVal1.Add("1000M", 0.06f);
        _windVal1.Add("1500M", 0.08f);
        _windVal1.Add("10W", 0.04f);
        _windVal1.Add("20W", 0.06f);
        _windVal1.Add("30W", 0.08f);
        _windVal1.Add("-10W", -0.04f);
        _windVal1.Add("-20W", -0.06f);
        _windVal1.Add("-30W", -0.08f);

        // A non-empty value with no matching key makes the dictionary indexer throw
        // KeyNotFoundException, so the shared strings must be one of the listed values.
        if (StaticVariables._wind != string.Empty && StaticVariables._wind != null)
        {
            x = _windVal[StaticVariables._wind + "W"];
        }
        if (StaticVariables._dis != string.Empty && StaticVariables._dis != null)
        {
            y = _windVal[StaticVariables._dis + "M"];
        }
        shootReady = true;
        // Indexes the reload table by the selected gun number, so that number must be within the
        // table's range.
        bulletReloadTime = GameManager._manager._gunReloadTimes[StaticVariables._selectedGunNumber];
    }

    // Update is called once per frame
    void Update()
    {
        // Clicking fires only off mobile; the F key fires on any platform.
        if (Input.GetMouseButtonDown(0) && !GameManager._manager.forMobile)
        {
            ShootBullet();
        }
        if (Input.GetKeyDown(KeyCode.F))
        {
            ShootBullet();
        }
    }

    public void ShootBullet()
    {
        if (!shootReady)
        {
            return;
        }
        // Compares the target field of view, not the current one, so while the zoom is still
        // easing the zoomed table is already in use.
        if (CameraController._targetFieldOfView == 40)//normal mode
        {
            if (StaticVariables._wind != string.Empty&& StaticVariables._wind != null)
            {
                x = _windVal[StaticVariables._wind + "W"];
            }

            if (StaticVariables._dis != string.Empty && StaticVariables._dis != null)
            {
                y = _windVal[StaticVariables._dis + "M"];
            }
        }
        else
        {
            if (StaticVariables._wind != string.Empty && StaticVariables._wind != null)
            {
                x = _windVal1[StaticVariables._wind + "W"];
            }

            if (StaticVariables._dis != string.Empty && StaticVariables._dis != null)
            {
                y = _windVal1[StaticVariables._dis + "M"];
            }
        }
        RaycastHit hit;
        // The offset is added in world axes to the unnormalized forward vector; x pushes the ray
        // along world X and y lowers it, so a longer distance aims lower.
        if (Physics.Raycast(transform.position, transform.forward + new Vector3(x, -y, 0), out hit, 10000))
        {
            SoundManager._soundManager.Shoot();
            shootReady = false;
            // Widens the view by 4 degrees as recoil; CameraController's SetFieldOfView eases it
            // back to the target, e.g. 44 back to 40 in about 0.2 s at speed 20.
            Camera.main.fieldOfView = Camera.main.fieldOfView + 4f;
            Invoke("AfterShoot", bulletReloadTime);

            if (hit.transform.tag == "Enemey")
            {
                SoundManager._soundManager.CharacterFall();
                if (StaticVariables.killWithOneBullet)
                {
                    // AfterKill fails the level 2 seconds later unless a second enemy was hit by
                    // then.
                    Invoke("AfterKill",2f);
                }
                Instantiate(GameManager._manager._bloodEffect, hit.point, Quaternion.identity);
                // Notifies the hit object and its ancestors with the object as argument, then the
                // hit object itself without one.
                hit.transform.SendMessageUpwards("Dead", hit.transform.gameObject);
                hit.transform.SendMessage("Dead");
  

                // Casts again from the hit point along the same forward direction, reusing hit, to
                // find an enemy standing behind the first; hitting one marks the shot as a double
                // kill.
                if (Physics.Raycast(hit.point, transform.forward, out hit, 5000))
                {
                    if (hit.transform.tag == "Enemey")
                    {
                        GameManager._manager.gotWithOneBullet = true;
                  
                        Instantiate(GameManager._manager._bloodEffect, hit.point, Quaternion.identity);
                        hit.transform.SendMessageUpwards("Dead", hit.transform.gameObject);
                        hit.transform.SendMessage("Dead");
                    }
                }

                // In one-bullet mode a single kill sets the fail status right away, in addition to
                // the delayed LevelFail from AfterKill.
                if (StaticVariables.killWithOneBullet )
                {
                    if (!GameManager._manager.gotWithOneBullet)
                    {
                        GameManager._manager._status = GameManager.GameStatus.fail;
                    }
                }
            }
        }
    }

    void AfterShoot()
    {
        shootReady = true;
    }

    void AfterKill()
    {       
     if (!GameManager._manager.gotWithOneBullet)
     {
            GameManager._manager.LevelFail();
     }
    }
}
