/*
 * Runs one level of a spoing-and-ball game: it places spoings from screen taps, drags and launches
 * the ball, applies spring and tilt forces, respawns the ball, runs the level timer and fades the
 * music loop. Each frame, Update advances the timer and reads touches, and FixedUpdate applies
 * forces and steps the volume fade. Taps spend collected points: a first tap leaves a pending
 * endpoint (p1), and a second tap near its height turns the pair into a spoing. Spoings report
 * contact through ActivateSpoing, and at most one is active at a time. Respawning, goal, pause and
 * mute all work through the shared flags levelStarted, levelCompleted and isBallRespawning.
 */
using UnityEngine;
using System.Collections;

public class LevelController : MonoBehaviour {
 
public int levelNumber;
private GameObject ball;
private BallState ballState;
public AudioSource loop;
public string loopClipName;
public int collectedPoints;
public bool showHintsActivated;
public AudioClip[] clipsLong;
public AudioClip setPointClip;
public AudioClip destroySound;

public GameObject spoingInCreation;
public GameObject collectPoint;

   /// <summary>
   /// Seconds a lone pending endpoint survives before it turns back into a collectable point.
   /// </summary>
   private float p1LifeTime = 3f;
   /// <summary>
   /// Largest distance, in world units, the ball may be pulled below the active spoing; it also
   /// scales the release sound to full volume.
   /// </summary>
   private float maxTension = 1.7f;
private GameObject collectedPointsTemp;

/// <summary>
/// Pending first endpoint of a spoing being built, or null when no tap is waiting for its partner.
/// </summary>
private GameObject p1;

private GameObject p2;

   
   /// <summary>
   /// Divided by a new spoing's length to get its onDuration, so shorter spoings last longer.
   /// </summary>
   private float lifeTimeFactor = 15f;
private float p1ChangeToCollectPointTime;
public Spoing activeSpoing;
private Spoing lastSaveSpoing;
public bool isBallFree;
public Vector3 lastSpoingPosition;
public Spoing spoingTemplate;
public bool levelCompleted;
public bool levelStarted;

private Vector3 touchPos;
public bool touched;
public bool released;
public float deltaX;
public float deltaY;
public Vector3 vy;
public Vector3 vx;
public GameController gameController;
private Vector3 ballStartPosition;
public Material endSpoingMaterial;
public Material saveSpoingMaterial;
public LevelGUI levelGUI;
public LevelUI levelUI;
public bool hasBallCrashed;
private bool isBallRespawning;
private static LevelController instance;



/// <summary>
/// Music fade direction: 1 fades in, -1 fades out, 0 holds the level and follows volume setting
/// changes.
/// </summary>
public int fade;
public float lastVolume;
public float actualTime;
public float soundBonusTime;
public float pointBonusTime;
/// <summary>
/// Timer colours, from worst to best: red is past bronze, then yellow for bronze, green for silver
/// and blue for gold.
/// </summary>
private Color red = new Color(0.93f, 0, 0.08f);
private Color yellow = new Color(0.93f, 0.8f, 0.08f);
private Color green = new Color(0.03f, 0.54f, 0.03f);
private Color blue = new Color(0.01f, 0.16f, 0.97f);
public Color actualColor;
public string actualTimeString;
public float nextMedalCountDown;
public string lastSpoingName = string.Empty;

/// <summary>
/// Finds the controller in the scene on first use and caches it; OnDisable clears the cache, so the
/// next call searches again.
/// </summary>
public static LevelController GetInstance() {
    if(!instance) {
        instance = FindObjectOfType(typeof (LevelController)) as LevelController;    
		}
		return instance; 
}
void OnDisable() {
	instance = null;
}
void Awake() {
}

// Use this for initialization
void Start () {
    // The ball must be a scene object named "Ball"; its position here is kept as the respawn point
    // for when no save spoing has been reached.
    gameController = GameController.GetInstance();
	ball = GameObject.Find("Ball");
	ballState = ball.GetComponent<BallState>();
    ballStartPosition = ball.transform.position;
	levelGUI = gameController.gui.levelGui;
	levelUI = FindObjectOfType(typeof(LevelUI)) as LevelUI;
	InitStartScreen();
	InitUI();
}

// Update is called once per frame
void Update () {
		UpdateTimer();
    	UpdateTouchInput();
}

void FixedUpdate() {
    UpdatePhysics();
	LoopFade();
}

public void InitStartScreen() {
	   StartLoop();
	   gameController.gui.EnableGui("LevelGUI");
}

public void StartLoop() {
	// An empty clip name leaves the level silent. The Custom category hands playback to the
	// external media player and skips the fade, so fade stays as it was.
	if(loopClipName.Length == 0) {
		return;
	}
	if(gameController.category == SoundCat.Custom) {
		MyMediaPlayer.mediaPlayerPlay();
		return;
	}
	AudioClip audioClip = gameController.GetSound(loopClipName);
	loop.clip = audioClip;
	// Starts at volume zero and sets fade to 1, so LoopFade raises it toward the music volume.
	loop.volume = 0;
	loop.Play();
	fade = 1;
}

/// <summary>
/// Called every FixedUpdate, so each step moves the volume by 0.005; a full fade from 0 to 1 takes
/// 200 physics steps. At fade 0 it only copies a changed music volume setting into the source.
/// </summary>
private void LoopFade() {
	if(fade == 0) {
		if(lastVolume != gameController.GetMusicVolume()) {
			loop.volume = gameController.GetMusicVolume();
			lastVolume = gameController.GetMusicVolume();
		}
		return;
	}
	if(fade < 0) {
		if(loop.volume > 0) {
			loop.volume -= 0.005f;		
		}
		else {
			fade = 0;
		}
	}
	else {
		if(loop.volume < gameController.GetMusicVolume()) {
			loop.volume += 0.005f;		
		}
		else {
			fade = 0;
		}		
	}
}


private void PlayAudioClip () {

    // Volume grows with how far below the spoing the last touch was held: a pull of 0.85 with
    // maxTension 1.7 plays at half the sound volume.
    AudioClip audioClip = getClip(activeSpoing.Length());
	AudioSource.PlayClipAtPoint(audioClip, activeSpoing.transform.position,
				gameController.GetSoundVolume() * ((activeSpoing.transform.position.y - touchPos.y) / maxTension)		
	);
}
/// <summary>
/// Maps spoing length to a clip in steps of 0.1: lengths under 0.49 pick index 20, and each longer
/// band picks one index lower, so 1.0 (between 0.99 and 1.09) picks index 14 and anything from 2.39
/// upward picks index 0. clipsLong needs at least 21 entries.
/// </summary>
private AudioClip getClip(float spoingLength) {
	if(spoingLength < 0.49f) {
		return clipsLong[20];
	}
	else if(spoingLength > 0.49f && spoingLength < 0.59f) {
		return clipsLong[19];
	}
	else if(spoingLength > 0.59f && spoingLength < 0.69f) {
		return clipsLong[18];
	}
	else if(spoingLength > 0.69f && spoingLength < 0.79f) {
		return clipsLong[17];
	}
	else if(spoingLength > 0.79f && spoingLength < 0.89f) {
		return clipsLong[16];
	}
	else if(spoingLength > 0.89f && spoingLength < 0.99f) {
		return clipsLong[15];
	}
	else if(spoingLength > 0.99f && spoingLength < 1.09f) {
		return clipsLong[14];
	}
	else if(spoingLength > 1.09f && spoingLength < 1.19f) {
		return clipsLong[13];
	}
	else if(spoingLength > 1.19f && spoingLength < 1.29f) {
		return clipsLong[12];
	}
	else if(spoingLength > 1.29f && spoingLength < 1.39f) {
		return clipsLong[11];
	}
	else if(spoingLength > 1.39f && spoingLength < 1.49f) {
		return clipsLong[10];
	}
	else if(spoingLength > 1.49f && spoingLength < 1.59f) {
		return clipsLong[9];
	}
	else if(spoingLength > 1.59f && spoingLength < 1.69f) {
		return clipsLong[8];
	}
	else if(spoingLength > 1.69f && spoingLength < 1.79f) {
		return clipsLong[7];
	}
	else if(spoingLength > 1.79f && spoingLength < 1.89f) {
		return clipsLong[6];
	}
	else if(spoingLength > 1.89f && spoingLength < 1.99f) {
		return clipsLong[5];
	}
	else if(spoingLength > 1.99f && spoingLength < 2.09f) {
		return clipsLong[4];
	}
	else if(spoingLength > 2.09f && spoingLength < 2.19f) {
		return clipsLong[3];
	}
	else if(spoingLength > 2.19f && spoingLength < 2.29f) {
		return clipsLong[2];
	}
	else if(spoingLength > 2.29f && spoingLength < 2.39f) {
		return clipsLong[1];
	}
	else {
		return clipsLong[0];
	}
}

     
	 
     /// <summary>
     /// Mouse version of the tap handling in UpdateTouchInput; both branches follow the same point,
     /// endpoint and spoing rules.
     /// </summary>
     void UpdateInput() {
		 if(levelStarted && !levelCompleted) {
			if(Input.GetMouseButtonDown(0))	{
				if(ballTouched() && activeSpoing != null) {
					GrabTheBall();
				}
				else {
					SetTouchPosition();
					if(Input.mousePosition.y > Screen.height - 40) return;
					if(p1 == null) {
						if(UsePoint()) {
                            AudioSource.PlayClipAtPoint(setPointClip, transform.position, 
														gameController.GetSoundVolume() / 2);
							// UsePoint has already spent one; if that was the last point, a
							// one-time collect point is dropped at the tap instead of an endpoint,
							// so the point can be picked up again.
							if(collectedPoints == 0) {
                            	collectedPointsTemp = Instantiate(
                            	    collectPoint, touchPos, gameObject.transform.rotation ) as GameObject;
								collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
								CollectPoint c = collectedPointsTemp.GetComponent<CollectPoint>();
								c.onlyCollectOnce = true;
								c.hasTimeBonus = false;
							}
							else {
	                            p1 = Instantiate(spoingInCreation, touchPos, gameObject.transform.rotation ) as GameObject;
								p1.transform.Rotate(new Vector3(0, 180, 0));
								p1ChangeToCollectPointTime = Time.time + p1LifeTime;
							}
						}
					}
					else {
						if(UsePoint()) {
							AudioSource.PlayClipAtPoint(setPointClip, transform.position, 
								gameController.GetSoundVolume() / 2);
                       		// A second tap within one unit above or below the pending endpoint
                       		// forms a spoing; any other height discards the endpoint as a collect
                       		// point.
                       		if(touchPos.y >= p1.transform.position.y - 1f && touchPos.y <= p1.transform.position.y + 1f) {
								// spoing
								Vector3 spoingStart;
								Vector3 spoingEnd;
								if(p1.transform.position.x > touchPos.x) {
									spoingStart = touchPos;
									spoingEnd = p1.transform.position;
								}
								else {
									spoingStart = p1.transform.position;
									spoingEnd = touchPos;
								}
								p1.transform.Rotate(new Vector3(0, -180, 0));
								Spoing s = Instantiate(spoingTemplate, spoingStart, p1.transform.rotation) as Spoing;
								s.setPosition(spoingStart, spoingEnd);

								// Only the horizontal span counts and is kept at 0.1 or more. For
								// example, a span of 2 gives onDuration 15 / 2 + 1 = 8.5, and a
								// span of 0.05 is raised to 0.1, giving 151.
								float spoingLength = spoingEnd.x - spoingStart.x;
								if(spoingLength < 0.1f) {
									spoingLength = 0.1f;
								} 
								s.onDuration = lifeTimeFactor / spoingLength + 1;
						
								Destroy(p1);
								s.Init(true);
							}
							else {
								// point, spoing
								collectedPointsTemp = Instantiate(collectPoint, p1.transform.position, gameObject.transform.rotation ) as GameObject;
								collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
								CollectPoint c = collectedPointsTemp.GetComponent<CollectPoint>();
								c.onlyCollectOnce = true;
								c.hasTimeBonus = false;

                            	Destroy(p1);
								p1 = null;
								if(collectedPoints == 0) {
                            		collectedPointsTemp = Instantiate(collectPoint, touchPos, gameObject.transform.rotation ) as GameObject;
									collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
									CollectPoint c2 = collectedPointsTemp.GetComponent<CollectPoint>();
									c2.onlyCollectOnce = true;
									c2.hasTimeBonus = false;
								}
								else {
									if(p1) {
	                            		collectedPointsTemp = Instantiate(collectPoint, p1.transform.position, gameObject.transform.rotation ) as GameObject;
										collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
										CollectPoint c3 = collectedPointsTemp.GetComponent<CollectPoint>();
										c3.onlyCollectOnce = true;
										c3.hasTimeBonus = false;
                            			Destroy(p1);								
									}
	                            	p1 = Instantiate(spoingInCreation, touchPos, gameObject.transform.rotation ) as GameObject;
									p1.transform.Rotate(new Vector3(0, 180, 0));
									p1ChangeToCollectPointTime = Time.time + p1LifeTime;
								}
							}
						}
					}
				}
			}
			else if(Input.GetMouseButton( 0 )) {
				if(touched) {
					SetTouchPosition();

					// lock the touch so it can not be dragged too away from the spoing
					if(activeSpoing.transform.position.y - touchPos.y > maxTension) {
						touchPos.y = activeSpoing.transform.position.y - maxTension;
					}
					if(activeSpoing.transform.position.y - touchPos.y < -0.25f) {
						touchPos.y = activeSpoing.transform.position.y + 0.25f;							
					}

					ball.transform.position = touchPos;
				}
			}
			else if(Input.GetMouseButtonUp(0)) {
				if(touched) {	
					SetBallFree();
				}
			}
		}
		// An endpoint left unpaired for longer than p1LifeTime becomes a one-time collect point,
		// so the spent point can be collected back.
		if(p1 && Time.time > p1ChangeToCollectPointTime) {
            collectedPointsTemp = Instantiate(collectPoint, p1.transform.position, gameObject.transform.rotation ) as GameObject;
			collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
			CollectPoint c = collectedPointsTemp.GetComponent<CollectPoint>();
			c.onlyCollectOnce = true;
			c.hasTimeBonus = false;
			Destroy(p1);
		}
    }
	
 	/// <summary>
 	/// Drives all play from the first touch only. Starting a touch on the ball while a spoing is
 	/// active grabs it, and any other starting touch places points. Moving or holding drags the
 	/// ball, and ending the touch or having no touch at all releases it.
 	/// </summary>
 	void UpdateTouchInput() {
		if(Input.touchCount > 0 && levelStarted && !levelCompleted) {
			if(Input.GetTouch(0).phase == TouchPhase.Began)	{
				if(ballTouched() && activeSpoing != null) {
					GrabTheBall();
				}
				else {
					SetTouchPosition();
					// Taps in the top 40 pixels of the screen place nothing and spend no point;
					// touchPos has already been updated by then.
					if(Input.GetTouch(0).position.y > Screen.height - 40) return;
					if(p1 == null) {
						if(UsePoint()) {
                            AudioSource.PlayClipAtPoint(setPointClip, transform.position, 
														gameController.GetSoundVolume() / 2);
							// The point was just spent by UsePoint; if none remain, the tap leaves
							// a one-time collect point instead of a pending endpoint.
							if(collectedPoints == 0) {
                            	collectedPointsTemp = Instantiate(
                            	    collectPoint, touchPos, gameObject.transform.rotation ) as GameObject;
								collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
								CollectPoint c = collectedPointsTemp.GetComponent<CollectPoint>();
								c.onlyCollectOnce = true;
								c.hasTimeBonus = false;
							}
							else {
	                            p1 = Instantiate(spoingInCreation, touchPos, gameObject.transform.rotation ) as GameObject;
								p1.transform.Rotate(new Vector3(0, 180, 0));
								p1ChangeToCollectPointTime = Time.time + p1LifeTime;
							}
						}
					}
					else {
						if(UsePoint()) {
                            AudioSource.PlayClipAtPoint(setPointClip, transform.position, 
									gameController.GetSoundVolume() / 2);
                       		// The pair forms a spoing only if the tap is within one world unit of
                       		// the endpoint's height.
                       		if(touchPos.y >= p1.transform.position.y - 1f && touchPos.y <= p1.transform.position.y + 1f) {
								// spoing
								Vector3 spoingStart;
								Vector3 spoingEnd;
								// Orders the endpoints left to right, so the length computed below
								// is never negative before the clamp.
								if(p1.transform.position.x > touchPos.x) {
									spoingStart = touchPos;
									spoingEnd = p1.transform.position;
								}
								else {
									spoingStart = p1.transform.position;
									spoingEnd = touchPos;
								}
								// The endpoint was turned 180 degrees about Y when placed; undoing
								// that here gives the new spoing the unturned rotation.
								p1.transform.Rotate(new Vector3(0, -180, 0));
								Spoing s = Instantiate(spoingTemplate, spoingStart, p1.transform.rotation) as Spoing;
								s.setPosition(spoingStart, spoingEnd);

								float spoingLength = spoingEnd.x - spoingStart.x;
								if(spoingLength < 0.1f) {
									spoingLength = 0.1f;
								} 
								// For example, a span of 3 gives 15 / 3 + 1 = 6.
								s.onDuration = lifeTimeFactor / spoingLength + 1;
						
								Destroy(p1);
								s.Init(true);
							}
							else {
								// point, spoing
								collectedPointsTemp = Instantiate(collectPoint, p1.transform.position, gameObject.transform.rotation ) as GameObject;
								collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
								CollectPoint c = collectedPointsTemp.GetComponent<CollectPoint>();
								c.onlyCollectOnce = true;
								c.hasTimeBonus = false;

                            	Destroy(p1);
								p1 = null;
								if(collectedPoints == 0) {
                            		collectedPointsTemp = Instantiate(collectPoint, touchPos, gameObject.transform.rotation ) as GameObject;
									collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
									CollectPoint c2 = collectedPointsTemp.GetComponent<CollectPoint>();
									c2.onlyCollectOnce = true;
									c2.hasTimeBonus = false;
								}
								else {
									if(p1) {
	                            		collectedPointsTemp = Instantiate(collectPoint, p1.transform.position, gameObject.transform.rotation ) as GameObject;
										collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
										CollectPoint c3 = collectedPointsTemp.GetComponent<CollectPoint>();
										c3.onlyCollectOnce = true;
										c3.hasTimeBonus = false;
                            			Destroy(p1);								
									}
	                            p1 = Instantiate(spoingInCreation, touchPos, gameObject.transform.rotation ) as GameObject;
									p1.transform.Rotate(new Vector3(0, 180, 0));
									p1ChangeToCollectPointTime = Time.time + p1LifeTime;
								}
								
							}
						}
					}
				}
			}
			else if(Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(0).phase == TouchPhase.Stationary) {
				if(touched) {
					SetTouchPosition();

					// lock the touch so it can not be dragged too away from the spoing
					if(activeSpoing.transform.position.y - touchPos.y > maxTension) {
						touchPos.y = activeSpoing.transform.position.y - maxTension;
					}
					touchPos.x = (activeSpoing.mid.transform.position.x + touchPos.x) / 2;
					
					if(activeSpoing.transform.position.y - touchPos.y < -0.25f) {
						touchPos.y = activeSpoing.transform.position.y + 0.25f;							
					}

					ball.transform.position = touchPos;
				}
			}
			else {
				if(touched) {	
					SetBallFree();
				}
			}
		}
		else {
			if(touched) {	
				SetBallFree();
			}
		}
		if(p1 && Time.time > p1ChangeToCollectPointTime) {
            collectedPointsTemp = Instantiate(collectPoint, p1.transform.position, gameObject.transform.rotation ) as GameObject;
			collectedPointsTemp.transform.Rotate(new Vector3(0, 180, 0));
			CollectPoint c = collectedPointsTemp.GetComponent<CollectPoint>();
			c.onlyCollectOnce = true;
			c.hasTimeBonus = false;
			Destroy(p1);
		}
    }
	
	private Vector3 TouchPos() {
       return new Vector3(Input.GetTouch(0).position.x ,  Input.GetTouch(0).position.y , 0) ;
	}
	
    /// <summary>
    /// Converts the first touch to world space at the camera's distance and then flattens z to 0,
    /// so every placed object lies on the play plane.
    /// </summary>
    private void SetTouchPosition() {
		touchPos = TouchPos();
		touchPos.z=-Camera.main.transform.position.z; //Set this to be the distance you want the object to be placed in front of the camera.
		touchPos = Camera.main.ScreenToWorldPoint(touchPos);
		touchPos.z = 0;
    }
	
	/// <summary>
	/// Uses device tilt as sideways force; the sign is flipped so that tilting one way pushes the
	/// ball the matching way.
	/// </summary>
	private float GetHorizontalAcceleration(float factor) {
	    return -Input.acceleration.y * factor;
	}
	
 /// <summary>
 /// Hides the ball until the level starts and re-shows it only when no respawn is pending. With an
 /// active spoing, it pulls the ball toward the spoing's middle like a spring. Without one, it
 /// applies a fixed downward force of 10 plus tilt.
 /// </summary>
 private void UpdatePhysics() {
	if(!levelStarted) {
		 ball.SetActive(false);
	} 
	else if(!isBallRespawning) {
		 	ball.SetActive(true);
		}

		if(activeSpoing != null) {
			if(activeSpoing.activated) {
				deltaX = activeSpoing.mid.transform.position.x - ball.transform.position.x;
				deltaY = activeSpoing.mid.transform.position.y - ball.transform.position.y;
				// The force grows with the distance from the middle: vertical pull is power.y
				// times three times the offset, and horizontal pull is power.x times 1.5 times the
				// offset.
				vy = Vector3.up * activeSpoing.power.y * deltaY * 3;
				vx = Vector3.right * activeSpoing.power.x * deltaX * 1.5f;
				
				// gravity
				vx.x += GetHorizontalAcceleration(5);
			
				ball.GetComponent<Rigidbody>().AddForce(vx);
			    ball.GetComponent<Rigidbody>().AddForce(vy);			
	
				activeSpoing.DrawCords(ball);
			}
			if(released) {
				// adjust the ball rebouncing
			   if(ball.GetComponent<Rigidbody>().velocity.y < 0) {
					released = false;
					ball.GetComponent<Rigidbody>().drag = ballState.initBallDrag + 4;
				}

				// deltaY turns negative when the ball rises above the spoing's middle, and that
				// ends the launch with a sound and a spoing reset.
				if(deltaY < 0) {
					PlayAudioClip();
					ResetSpoing();
				}
			}
		}
		else {
			vx.x = GetHorizontalAcceleration(10);
			vy.y = -10;
			ball.GetComponent<Rigidbody>().AddForce(vx);
		    ball.GetComponent<Rigidbody>().AddForce(vy);
		}
    }
    
	/// <summary>
	/// Redraws the cords to the middle (at rest), then clears the active spoing so a new contact
	/// can activate one.
	/// </summary>
	public void ResetSpoing() {
		activeSpoing.DrawCords(activeSpoing.mid);
		activeSpoing.activated = false;
		activeSpoing = null;
		released = false;	
	}
	
	public void ActivateSpoing(Spoing spoing) {
		// Contact is ignored while another spoing is active. A save spoing's name becomes the
		// respawn target, and the previous save spoing is turned off only when its name differs.
		if(activeSpoing == null) {
			activeSpoing = spoing;			
			isBallFree = false;
			if(activeSpoing.isSaveSpoing) {
				lastSpoingName = spoing.name;
				activeSpoing.ActivateSavePoint();
				if(lastSaveSpoing != null && lastSaveSpoing.name != activeSpoing.name) {
					lastSaveSpoing.DeactivateSavePoint();
				}
				lastSaveSpoing = activeSpoing;
				}
		}
	}
	
	/// <summary>
	/// Freezes the ball in place and fades the loop out; clearing levelStarted stops input and
	/// timing.
	/// </summary>
	public void GoalReached(GameObject goal) {
		gameController.ToggleGui(true);
		levelStarted = false;
		levelCompleted = true;	
		levelGUI.EndLevel();
		SetTimeColor();
		fade = -1;
		ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
		ball.GetComponent<Rigidbody>().isKinematic = true;
	}
	
	
	private void GrabTheBall() {
		if(showHintsActivated) {
			activeSpoing.ShowHints();
		}	
		// Kinematic while held, so physics forces do not fight the finger that positions the ball.
		ball.GetComponent<Rigidbody>().isKinematic = true;	
		touched = true;
		touchPos = TouchPos();
		touchPos.z=-Camera.main.transform.position.z; //Set this to be the distance you want the object to be placed in front of the camera.
		touchPos = Camera.main.ScreenToWorldPoint(touchPos);
		touchPos.z = 0;
		ball.transform.position = touchPos;
	}
	
	/// <summary>
	/// Needs an active spoing. It puts back the base drag and sets released, so UpdatePhysics
	/// watches for the ball to pass the middle.
	/// </summary>
	public void SetBallFree() {
		lastSpoingPosition = activeSpoing.transform.position;
		activeSpoing.HideHints();	
		ball.GetComponent<Rigidbody>().isKinematic = false;
		ball.GetComponent<Rigidbody>().drag = ballState.initBallDrag;
		released = true;
		touched = false;
		isBallFree = true;
	}
	
	/// <summary>
	/// Spends one collected point if there is one and reports whether it did; at zero it changes
	/// nothing.
	/// </summary>
	private bool UsePoint() {
		if(collectedPoints > 0) {
			collectedPoints--;
			return true;
		}
		else {
			return false;
		}
	}
	
	public bool HasPoint() {
		return (collectedPoints > 0) ? true : false;
	}
	
	/// <summary>
	/// Hit test: the touch, mapped to world space, must lie within ballTouchRadius of the ball.
	/// </summary>
	private bool ballTouched() {
		touchPos = TouchPos();
		touchPos.z=-Camera.main.transform.position.z; //Set this to be the distance you want the object to be placed in front of the camera.
		touchPos = Camera.main.ScreenToWorldPoint(touchPos);
		touchPos.z = 0;
		float touchDistance = Vector3.Distance(ball.transform.position, touchPos);

		if(touchDistance < ballState.ballTouchRadius) {
				return true;
		}
		else {
			return false;
		}
	}
	
	/// <summary>
	/// Releases any held spoing, then moves the ball to the last save spoing or to the start. It
	/// hides the ball and plays the destroy effect where the ball was. isBallRespawning keeps
	/// UpdatePhysics from showing the ball until WaitAndDestroy finishes one second later.
	/// </summary>
	public void RespawnBall() {
		hasBallCrashed = true;
		showHintsActivated = true;
		if(activeSpoing != null) {
			SetBallFree();
			ResetSpoing();
		} 
        ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        
	    Vector3 ballPos = ball.transform.position;
		if(lastSpoingName != string.Empty) {
	    		ball.transform.position = GetLastSpoingPosition();
		}
        else {
            ball.transform.position = ballStartPosition;
		}
		AudioSource.PlayClipAtPoint(destroySound, transform.position, 
											gameController.GetSoundVolume());
		
		isBallRespawning = true;
		ball.SetActive(false);
		GameObject effect = Instantiate(
									ballState.destroyEffect, ballPos , Quaternion.identity) as GameObject;
        StartCoroutine(WaitAndDestroy(effect));
	}
	
	/// <summary>
	/// If the saved spoing can't be found by name, the object named "Spoing_first" is used. The
	/// result is offset by half a unit right and up from the spoing.
	/// </summary>
	public Vector3 GetLastSpoingPosition() {
    	GameObject spoing = GameObject.Find(lastSpoingName);
		if(!spoing){
			spoing = GameObject.Find("Spoing_first");
		}
		return (spoing.transform.position + new Vector3(0.5f, 0.5f, 0));
	}
	
	IEnumerator WaitAndDestroy(GameObject effect) {
    	yield return new WaitForSeconds(1);
    	Destroy(effect);	
		isBallRespawning = false;
		ball.SetActive(true);
	}
	
	/// <summary>
	/// Collected points are capped at 12; a point with a time bonus also adds point bonus time.
	/// </summary>
	public void CollectPoint(CollectPoint point) {
		if(point.hasTimeBonus) {
            AddBonusTime("point");		
        }
		collectedPoints++;
		if(collectedPoints > 12) {
			collectedPoints = 12;
		}
		point.Remove();
	}
	
	public void CollectSound(CollectSound point) {
		AddBonusTime("sound");
		point.Remove();
	}
	
    /// <summary>
    /// Frees the ball first if it is riding the spoing being removed, comparing by instance id.
    /// </summary>
    public void DestroySpoing(Spoing spoing) {
 		if(activeSpoing && spoing.GetInstanceID() == activeSpoing.GetInstanceID()) {
			SetBallFree();
		}   
		Destroy(spoing.gameObject);
    }
    
    /// <summary>
    /// TimeSpan text starts as hh:mm:ss; skipping the first three characters keeps mm:ss, and eight
    /// characters add two fraction digits. For example, 75.5 seconds gives "01:15.50". Zero gives
    /// "00:00.00", and hours are not part of the result.
    /// </summary>
    public string FormatTime(float t, bool withMilliseconds) {
        System.TimeSpan time = System.TimeSpan.FromSeconds(t);
		string actualTimeString;
		if(!withMilliseconds || time.Milliseconds == 0) {
			actualTimeString = time.ToString().Substring(3, 5);
		} else {
			actualTimeString = time.ToString().Substring(3, 8);
		}
		if(t == 0) {
			actualTimeString += ".00";
		}
		return actualTimeString;
    }
	
	void InitUI() {
		levelUI.Hide();
	}
	
	public void StartLevel() {
		levelGUI.showStartScreen = false;
		gameController.ToggleGui(false);
		levelUI.Show();
		levelStarted = true;
	}
	
	/// <summary>
	/// Does nothing after completion; otherwise it toggles between the pause screen and play, and
	/// levelStarted follows.
	/// </summary>
	public void PauseLevel() {
		if(levelCompleted) {
			return;
		}
		if(levelGUI.showPauseScreen) {
			levelGUI.showPauseScreen = false;
			gameController.ToggleGui(false);
			levelStarted = true;
		}
		else {
			gameController.ToggleGui(true);
			levelGUI.showStartScreen = false;
			levelGUI.showEndScreen = false;
			levelGUI.showPauseScreen = true;
			levelStarted = false;
		}
		gameController.gui.OnButtonPressed();
	}
	
	/// <summary>
	/// Swaps the mute setting, then stops or restarts both the built-in loop and the external media
	/// player together.
	/// </summary>
	public void ToggleMute() {
		if(gameController.GetMute()) {
			gameController.SetMute(false);
			loop.Play();
			MyMediaPlayer.mediaPlayerPlay();
		}
		else {
			gameController.SetMute(true);
			loop.Stop();
			MyMediaPlayer.mediaPlayerPause();
		}
		gameController.gui.OnButtonPressed();
	}
	
	/// <summary>
	/// Bonus time is spent before the clock runs: point bonus first, then sound bonus, each clamped
	/// at zero. For example, 2 seconds of point bonus freezes actualTime for 2 seconds. The colour
	/// and text are updated only while the clock itself runs.
	/// </summary>
	void UpdateTimer() {
		if(levelStarted && !levelCompleted) {
			if(pointBonusTime > 0) { 
				pointBonusTime -= Time.deltaTime;
				if(pointBonusTime < 0) {
					pointBonusTime = 0;
				}
			} else if(soundBonusTime > 0) {
				soundBonusTime -= Time.deltaTime;
				if(soundBonusTime < 0) {
					soundBonusTime = 0;
				}
			}
			else {
				actualTime += Time.deltaTime;
				if(actualTime < 0) {
					actualTime = 0;
				}
				SetTimeColor();
				actualTimeString = FormatTime(actualTime, true);
			}			
		}   
	}
	
	public void AddBonusTime(string type) {
		if(type == "point") {
			pointBonusTime += Settings.bonusTimePoint;
		} else {
			soundBonusTime += Settings.bonusTimeSound;			
		}
	}
	
	public void ResetTime() {
		actualTime = 0;
		pointBonusTime = 0;
		soundBonusTime = 0;
	}
	
	/// <summary>
	/// Picks the band from the medal thresholds and measures the time left until the next worse
	/// medal. For example, with Silver at 30, 28.3 seconds is in the green-to-yellow band with 1.7
	/// seconds left.
	/// </summary>
	private void SetTimeColor() {
		if(actualTime > levelGUI.medalTimes.Bronze) {
			actualColor = red;
		}
		else if(actualTime > levelGUI.medalTimes.Silver) {
			nextMedalCountDown = levelGUI.medalTimes.Bronze - actualTime;
				SetActualColor(nextMedalCountDown, yellow, red);
		}
		else if(actualTime > levelGUI.medalTimes.Gold) {
			nextMedalCountDown = levelGUI.medalTimes.Silver - actualTime;
				SetActualColor(nextMedalCountDown, green, yellow);
		}
		else {
			nextMedalCountDown = levelGUI.medalTimes.Gold - actualTime;
				SetActualColor(nextMedalCountDown, blue, green);
		}
	}
	
	/// <summary>
	/// Flashes between the current colour and the next worse one, with shorter intervals as time
	/// runs out. Bands step through 3, 2.5, 2, 1.75, 1.5, 1.25, 1, 0.8, 0.65 and 0.5 seconds. From
	/// 3 seconds upward and under 0.5 seconds the colour stays on now, and it is always now once
	/// the level is complete. For example, 1.7 left shows now, and 1.4 shows next.
	/// </summary>
	private void SetActualColor(float nextMedalCountDown, Color now, Color next) {
			if(levelCompleted) {
				actualColor = now;
			}
			else if(nextMedalCountDown < 0.5f) {
				actualColor = now; 
			}
			else if(nextMedalCountDown < 0.65f) {
				actualColor = next; 
			}
			else if(nextMedalCountDown < 0.8f) {
				actualColor = now; 
			}
			else if(nextMedalCountDown < 1f) {
				actualColor = next;
			}
			else if(nextMedalCountDown < 1.25f) {
				actualColor = now;					
			}
			else if(nextMedalCountDown < 1.5f) {
				actualColor = next;
			}
			else if(nextMedalCountDown < 1.75f) {
				actualColor = now;					
			}
			else if(nextMedalCountDown < 2f) {
				actualColor = next;
			}
			else if(nextMedalCountDown < 2.5f) {
				actualColor = now;					
			}
			else if(nextMedalCountDown < 3f) {
				actualColor = next;
			}
			else {
				actualColor = now;					
			}		
		
	}
}
