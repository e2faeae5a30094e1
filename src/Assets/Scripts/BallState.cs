/*
 * Drives the ball's per-frame look and its trigger contacts. All of it reads from or reports to
 * the LevelController singleton fetched in Awake. Update plays a blink animation at random
 * intervals, pins z to 0, and then does one of two things: it spins the ball by how far it moved
 * since the last frame, or, while a spoing is active, turns it smoothly toward one of that
 * spoing's side points. OnTriggerEnter passes death-zone hits and active collectibles to the
 * controller.
 */
using UnityEngine;

public class BallState : MonoBehaviour {
	
	public float ballTouchRadius = 0.6f;
	
	private LevelController levelController;
	
	public float initBallDrag;
	public Animation blink;
	
	public GameObject destroyEffect;
	
	private float myX;
	private float myY;
	
	private float myXold;
	private float myYold;
	
	private float blinkTime;
	
	//Spoing-Rotation
	private Vector3 lookAt;
	private float rotationSpeed = 4.0f;
	
	// Use this for initialization
	void Awake () {
		levelController = LevelController.GetInstance();
		
		//Blinking
		blinkTime = Time.timeSinceLevelLoad+1;
	}
	
	// Update is called once per frame
	void Update () {
		//Blinking
		if(blinkTime <= Time.timeSinceLevelLoad){
			blink.Play();
			// Random.Range with int arguments excludes the upper bound, so the next blink comes 1
			// or 2 seconds later.
			blinkTime = Time.timeSinceLevelLoad+Random.Range(1, 3);
		}
		
		//Y-fix
		transform.position = new Vector3(transform.position.x, transform.position.y, 0);
		
		if(levelController.activeSpoing == null){ //Normal-Rotation
			myY = 0; myX = 0;
			
			// Movement since the last frame, scaled by 200, becomes the rotation angle in degrees;
			// e.g. a rise of 0.01 turns the ball 2 degrees about the world x axis.
			myY = 200*(transform.position.y-myYold);
			myYold = transform.position.y;
			
			myX = 200*(transform.position.x-myXold);
			myXold = transform.position.x;
			
			transform.Rotate(  Vector3.right * Time.deltaTime,  myY, Space.World);
			transform.Rotate(  Vector3.up * Time.deltaTime,  myX, Space.World);
		}else{ //Slerp-Rotate
			// The right-hand point is chosen when the controller's last spoing position lies left
			// of the active spoing; otherwise the left-hand point.
			if(levelController.lastSpoingPosition.x < levelController.activeSpoing.transform.position.x){
				lookAt = levelController.activeSpoing.pointRight.transform.position;
			}else{
				lookAt = levelController.activeSpoing.pointLeft.transform.position;
			}
			
			Quaternion endRotation = Quaternion.LookRotation(lookAt - transform.position);
			// The factor deltaTime*4 closes a frame-rate-scaled share of the remaining angle each
			// frame, about 6.7% at 60 fps.
			transform.rotation = Quaternion.Slerp(transform.rotation, endRotation, Time.deltaTime * rotationSpeed);
		}
	}
	
	void OnTriggerEnter (Collider col) {
		if (col.name == "DeathZone") {
			levelController.RespawnBall();// after level was inited
		}
		
		// Collectibles count only while the controller reports the ball free and the item reports
		// itself active.
		if(col.GetComponent<CollectPoint>() != null && levelController.isBallFree){
			CollectPoint cp = col.GetComponent<CollectPoint>();
			if(cp.isActive()){
				levelController.CollectPoint(cp);
			}
		}
		if(col.GetComponent<CollectSound>() != null && levelController.isBallFree){
			CollectSound cs = col.GetComponent<CollectSound>();
			if(cs.isActive()){
				levelController.CollectSound(cs);
			}
		}
	}
}
