/*
 * Follows the ball with a lagging camera. Awake places it on the ball at z -10. Each LateUpdate
 * picks a target, pushes it back by a distance that grows with the controller's deltaY, and lerps
 * toward it. A goal set through SetTempGoal overrides the target and moves the camera even before
 * the level has started, until ResetGoal clears it. While a spoing is active, the target is that
 * spoing's mid point instead of the ball.
 */
using UnityEngine;

public class CameraScrolling : MonoBehaviour {
	
	private GameObject ball;
	private float dynamicDistance;
	private LevelController levelController;
	
	private Vector3 goalPosition;
	private GameObject tempGoal;
	
	private float cameraDistance = 12;
	
	private float springiness = 1;
	
	// Use this for initialization
	void Awake () {
		ball = GameObject.Find("Ball");
		levelController = LevelController.GetInstance();
		
		gameObject.transform.position = new Vector3(ball.transform.position.x,
													ball.transform.position.y,
													-10);
	}
	
	// Update is called once per frame --->: nach update()-Methoden
	void LateUpdate () {
		goalPosition = GetGoalPosition();
		if(tempGoal || (levelController != null && levelController.levelStarted)){
			//Calculate dynamicDistance based on gravitation
			dynamicDistance = cameraDistance+(levelController.deltaY * 1.5f);
			goalPosition.z = -dynamicDistance;
			
			// With springiness 1 the camera covers about 1/60 of the remaining gap per frame at 60
			// fps, which gives the lag.
			transform.position = Vector3.Lerp(transform.position, goalPosition, Time.deltaTime * springiness);
		}
	}
	
	private Vector3 GetGoalPosition(){
		// UnityEngine.Object converts to false when null or destroyed, so a destroyed temporary
		// goal falls back to the normal target.
		if(tempGoal){ return tempGoal.transform.position; }
		
		if(levelController.levelStarted){
			Vector3 ballViewportPos = camera.WorldToViewportPoint(ball.transform.position);
			
			if(ballViewportPos.x>0.6f || ballViewportPos.y>0.3f || ballViewportPos.x<0.6f || ballViewportPos.y<0.3f) {
				if(levelController.activeSpoing == null){
					return ball.transform.position;
				}else{
					return levelController.activeSpoing.mid.transform.position;
				}
			}else{
				if(levelController.activeSpoing == null){
					return ball.transform.position;
				}else{
					return levelController.activeSpoing.mid.transform.position;
				}
			}
		}else{
			return ball.transform.position;
		}
	}
	
	public void SetTempGoal(GameObject goal){
		this.tempGoal = goal;
	}
	public void ResetGoal(){
		this.tempGoal = null;
	}
}
