/*
 * Drives one non-player figure: it registers itself with GameManager, spawns its model, sets
 * Animator parameters from the animation flags, and moves it on a back-and-forth walk, up a rope,
 * or toward a named end point after being scared. Dead, reached from Bullet's SendMessageUpwards,
 * switches it to its death state, scares every other registered character within 15 units and
 * removes it from the manager. A character marked levelFailifFind instead stops when scared and
 * fails the level three seconds later unless it has been killed by then.
 */
using UnityEngine;

public class CharacterController : MonoBehaviour
{
    public ChatracterAnimations _animationToPlay;
    public ChatracterWearingObjects _characterWearing;
    public Transform _endPoint;
	public float walkspeed;
	Vector3 _startPoint;
	float startDis;
	bool moveBak;
    public Animator _animator;
    public GameObject _characterPrefab;
    public  bool defaultWalk;
    public bool canNotRun;
    public bool levelFailifFind;
    public bool walkNoLoop;
    private bool deadFromClimbRope;
    void Start()
    {
        // Registration lets CheckAllNearByCharactersAndRun on other characters find this one.
        if (GameManager._manager != null)
        {
            GameManager._manager._characters.Add(this);
        }
        if (_characterPrefab!=null)
        {
            GameObject model = Object.Instantiate(_characterPrefab) as GameObject;
            model.transform.parent = this.transform;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
            
        }        
        // Runs after the model is spawned so the Animator inside that model is found.
        _animator = transform.GetComponentInChildren<Animator>();
		_startPoint = transform.position;
        // Random.Range with int arguments excludes the maximum, so the death animation index is 0
        // to 5.
        _animationToPlay.deadNumber = Random.Range(0, 6);
        _animator.SetInteger("DeadNumber", _animationToPlay.deadNumber);
        SetDifferentAnimsState();
        SetState();
        // An idle character never walks, even if defaultWalk was set.
        if(_animationToPlay.idle)
        {
            defaultWalk = false;
        }
		if (_animationToPlay.walk)
        {
			 // The patrol turns back toward the end once its distance from the end point reaches
			 // this value again.
			 startDis = Vector3.Distance(transform.position, _endPoint.position);
		}
		if (_animationToPlay.hide)
        {
            // Rocks the parent 30 degrees on Z and back over 3 seconds each way, until Dead stops
            // it.
            iTween.RotateAdd(transform.parent.gameObject, iTween.Hash("z", -30f, "time", 3, "easetype", iTween.EaseType.easeOutSine, "looptype", iTween.LoopType.pingPong));
		}
        if (_animationToPlay.psycoRun)
        {
            _characterWearing._knife = true;
        }

        if (_animationToPlay.girlTalking || _animationToPlay.talkingOnPhone || _animationToPlay.tellingSecret || _animationToPlay.yelling)
        {
            SoundManager._soundManager.SetConvertation();
        }
    }


    void Update()
    {
        // Every character reads the S key, so pressing it scares all of them at once.
        if (Input.GetKeyDown(KeyCode.S))
        {
            ScareAndRun();
        }
		if (_animationToPlay.walk || defaultWalk)
        {           
			// Heads for the end point, with the target held at its own height so it stays upright,
			// until within 5 units; then walks back toward the start until as far from the end as
			// startDis, and repeats.
			if(Vector3.Distance(transform.position,_endPoint.position)>5f && !moveBak)
            {
				Vector3 v =_endPoint.position;
				v.y = transform.position.y;
				transform.LookAt(v);
				transform.Translate(Vector3.forward * Time.deltaTime * walkspeed);
			}
            else
            {
				moveBak = true;

                if (Vector3.Distance(transform.position, _endPoint.position) <startDis)
                {
					Vector3 v =_startPoint ;
					v.y = transform.position.y;
					transform.LookAt(v);
					transform.Translate(Vector3.forward * Time.deltaTime * walkspeed);
				}
                else
                {
					moveBak = false;
				}
			}
		}
		if(_animationToPlay.climbingRope)
        {
			// Rises 0.8 units per second while climbing; after a death on the rope it falls at 5
			// units per second instead.
			transform.Translate(Vector3.up * Time.deltaTime * 0.8f);
		}
        if (deadFromClimbRope)
        {
            transform.Translate(Vector3.up * Time.deltaTime * -5f);
        }
    }

    void SetDifferentAnimsState()
    {
        if (_animationToPlay.withGun)
        {
            _animator.SetBool("WithGun", _animationToPlay.withGun);
        }
        if (_animationToPlay.climbingRope)
        {
            _animator.SetBool("ClimbingRope", _animationToPlay.climbingRope); 
        }
        if (_animationToPlay.dancing)
        {
            _animator.SetBool("Dancing", _animationToPlay.dancing);
        }
        if (_animationToPlay.sitting)
        {
            _animator.SetTrigger("Sitting");
        }
        if (_animationToPlay.psycoRun)
        {
            _animator.SetBool("PsycoRun", _animationToPlay.psycoRun);
        }
        if (_animationToPlay.talkingOnPhone)
        {
            _animator.SetBool("TalkingOnPhone", _animationToPlay.talkingOnPhone);
        }
        if (_animationToPlay.girlTalking)
        {
            _animator.SetBool("GirlTalking", _animationToPlay.girlTalking);
        }
        if (_animationToPlay.tellingSecret)
        {
            _animator.SetTrigger("TellingSecret");
        }
        if (_animationToPlay.sitOnRoad)
        {
            _animator.SetTrigger("SittingOnRoad");
        }
        if (_animationToPlay.yelling)
        {
            _animator.SetTrigger("YellingTrigger");
        }
        if (_animationToPlay.hanging)
        {
            _animator.SetBool("Hanging", _animationToPlay.hanging);
        }
        
    }

    public void SetIdleNumber()
    {
        _animator.SetBool("Idle",false);
    }

    public void SetState()
    {
        _animator.SetBool("Run", _animationToPlay.run);
        _animator.SetBool("Walk", _animationToPlay.walk);
        _animator.SetBool("Dead", _animationToPlay.dead);
        _animator.SetBool("Idle", _animationToPlay.idle);
        _animator.SetBool("Crouch", _animationToPlay.crouch);
        _animator.SetBool("Shoot", _animationToPlay.shoot);
        _animator.SetBool("SlowRun", _animationToPlay.slowRun);
    }

    public void ScareAndRun()
    {
        // Returns early once canNotRun is set, which Dead does, unless levelFailifFind is true; in
        // that case After still checks the dead flag before failing.
        if (canNotRun && !levelFailifFind)
        {
            return;
        }
        if (levelFailifFind)
        {
            _animationToPlay.walk = false;
            _animator.SetBool("Walk", false);
            defaultWalk = false;
            _animator.SetTrigger("Alert");
            Invoke("After", 3f);
            return;
        }
        _animationToPlay.slowRun = true;       
        _animationToPlay.idle = false;
        _animationToPlay.dancing = false;
        SetState();
        walkspeed = 10;
        SoundManager._soundManager.SetConvertation();
        // GameObject.Find returns null when no object named EndPoint exists, which makes this line
        // throw.
        _endPoint = GameObject.Find("EndPoint").transform;
        defaultWalk = true;
        // A new startDis makes the character run to the end point, then back toward its original
        // start until this distance from the end is reached again.
        startDis = Vector3.Distance(transform.position, _endPoint.position); 
    }
    void After()
    {
        if (!_animationToPlay.dead)
        {
            transform.LookAt(Camera.main.transform);
            GameManager._manager._status = GameManager.GameStatus.fail;
            GameManager._manager.LevelFail();
        }
     
    }

    public void Dead(GameObject _obj)
    {
        if(_animationToPlay.climbingRope)
        {
            _animationToPlay.climbingRope = false;
            // Freezing the animator holds the climbing pose while Update drops the body.
            _animator.speed = 0;
            deadFromClimbRope = true;
        }
        canNotRun = true;
        transform.position += new Vector3(0,0.15f , 0);
        _animationToPlay.dead = true;
        _animator.SetBool("Dead", _animationToPlay.dead);
        _animationToPlay.run = false;
        _animator.SetBool("Run", _animationToPlay.run);
        _animationToPlay.walk = false;
        _animator.SetBool("Walk", _animationToPlay.walk);
        _animationToPlay.dancing = false;
        _animator.SetBool("Dancing", _animationToPlay.dancing);
        // Zero speed stops the walk loop without clearing its flags.
        walkspeed = 0f;
        if (_animationToPlay.hide)
        {
            iTween.Stop(transform.parent.gameObject);
        }
        // Scares neighbours before DeleteCharacter, so this character is still in the list and is
        // skipped by the self check.
        CheckAllNearByCharactersAndRun();
        GameManager._manager.DeleteCharacter(this.gameObject);
    }

    void CheckAllNearByCharactersAndRun()
    {
        foreach (CharacterController _char in GameManager._manager._characters)
        {

            if (_char != this)
            {

                float dist = Vector3.Distance(transform.position, _char.transform.position);
                if (dist < 15f)
                {
                    _char.ScareAndRun();

                }

            }


        }
    }
}
