/*
 * Respawns the ball when it sits over black texture pixels for longer than
 * Settings.maxTimeOutOfBounds. Each physics step updates the timer from the colour sampled on the
 * previous step, then raycasts to sample the pixel under the ball.
 */
using UnityEngine;

public class BoundingTest : MonoBehaviour {
	
	private LevelController levelController;
	private GameObject ball;
	private Vector3 rayOrigin;
	
	private Color pixelColor = Color.white;
	private float timeOutOfBounds = 0;
	
	private RaycastHit hit;
	private Texture2D planeTexture;
	private Vector2 hitPixel;
	private float disableTill;
	
	// Use this for initialization
	void Start () {
		levelController = LevelController.GetInstance();
		ball = GameObject.Find("Ball");
	}
	
	// FixedUpdate is called once per physics step
	void FixedUpdate () {
		//Disable while spoing
		if(levelController.activeSpoing != null){ return; }
		
		if(disableTill > Time.timeSinceLevelLoad){ return; }
		
		//Out of bounds
		if(pixelColor == Color.black){
			timeOutOfBounds += Time.deltaTime;
		}else{
			timeOutOfBounds -= Time.deltaTime;
			if(timeOutOfBounds<0){ timeOutOfBounds = 0; }
		}
		
		//Out of Bounds -> Reset
		if(timeOutOfBounds > Settings.maxTimeOutOfBounds){
			// The two-second pause after a respawn keeps the check from firing again at once.
			disableTill = Time.timeSinceLevelLoad+2;
			levelController.RespawnBall();
			pixelColor = Color.white;
			timeOutOfBounds = 0;
		}
		
		// Samples 0.4 units ahead along the velocity, starting one unit back in z so the +z ray
		// reaches the plane.
		rayOrigin = ball.transform.position + ball.rigidbody.velocity.normalized*0.4f;
		
		//ZFix
		rayOrigin.z = rayOrigin.z - 1;
		
		if(!Physics.Raycast(rayOrigin, Vector3.forward, out hit, 100)){
			return;
		}
		if(!hit.collider.name.StartsWith("Plane")){
			return;
		}
		
		planeTexture = hit.collider.renderer.material.mainTexture as Texture2D;
		
		hitPixel = hit.textureCoord;
		// Converts UV to pixels: (0.5, 0.25) on a 512x256 texture gives pixel (256, 64).
		hitPixel.x *= planeTexture.width;
		hitPixel.y *= planeTexture.height;
		
		pixelColor = planeTexture.GetPixel((int)hitPixel.x, (int)hitPixel.y);
	}//End FixedUpdate
}
