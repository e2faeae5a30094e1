using UnityEngine;

// A rubber band between two points that catches the falling ball and launches it.
public class Spoing : MonoBehaviour {
	
	public GameObject pointLeft;
	public GameObject pointRight;
	public GameObject mid;
	public GameObject zone;
	public GameObject cordLeft;
	public GameObject cordRight;
	public GameObject hint;
	
	public Vector3 power;
	public bool activated;
	public bool isSaveSpoing;
	public float onDuration;
	
	private LevelController levelController;
	
	void Awake () {
		levelController = LevelController.GetInstance();
	}
	
	void Start () {
		DrawCords(mid);
		HideHints();
		if(isSaveSpoing) {
			DeactivateSavePoint();
		}
	}
	
	public float Length() {
		return Vector3.Distance(pointLeft.transform.position, pointRight.transform.position);
	}
	
	// Puts the ends at start and end, mid between them, and fits the catching zone above the band.
	public void setPosition(Vector3 start, Vector3 end) {
		Vector3 middle = (start + end) / 2;
		transform.position = middle;
		pointLeft.transform.position = start;
		pointRight.transform.position = end;
		mid.transform.position = middle;
		zone.transform.position = middle + new Vector3(0, 0.3f, 0);
		// The width is clamped to 0.5..100. Ends at x 2 and 2.2 give 0.5, and so does an end left
		// of the start.
		zone.GetComponent<BoxCollider>().size = new Vector3(Mathf.Clamp(end.x - start.x, 0.5f, 100), 1, 1);
		DrawCords(mid);
	}
	
	// A spoing spanned by the player vanishes after onDuration seconds.
	public void Init(bool temporary) {
		if(temporary) {
			// Invoke calls by name, so renaming Vanish stops this call without a compile error.
			Invoke("Vanish", onDuration);
		}
	}
	
	void Vanish() {
		levelController.DestroySpoing(this);
	}
	
	// Sent by the ActivationCollider of the zone.
	void OnZoneEnter(Collider other) {
		// Only the object named Ball is caught, and only while it does not rise; a rising ball
		// passes through.
		if(other.name != "Ball" || other.rigidbody.velocity.y > 0) {
			return;
		}
		levelController.ActivateSpoing(this);
		// Set only if the controller made this spoing the active one.
		if(levelController.activeSpoing == this) {
			activated = true;
		}
	}
	
	// The cords run from both ends to the target.
	public void DrawCords(GameObject target) {
		Vector3 t = target.transform.position;
		PlaceCord(cordLeft, pointLeft.transform.position, t);
		PlaceCord(cordRight, pointRight.transform.position, t);
	}
	
	private void PlaceCord(GameObject cord, Vector3 from, Vector3 to) {
		cord.transform.position = (from + to) / 2;
		// The cord is stretched along its local x to the distance and is not turned.
		cord.transform.localScale = new Vector3(Vector3.Distance(from, to), 0.05f, 0.05f);
	}
	
	public void ActivateSavePoint() {
		SetEndMaterial(levelController.saveSpoingMaterial);
	}
	
	public void DeactivateSavePoint() {
		SetEndMaterial(levelController.endSpoingMaterial);
	}
	
	private void SetEndMaterial(Material material) {
		pointLeft.renderer.material = material;
		pointRight.renderer.material = material;
	}
	
	public void ShowHints() {
		hint.SetActive(levelController.gameController.previewDots);
	}
	
	public void HideHints() {
		hint.SetActive(false);
	}
}
