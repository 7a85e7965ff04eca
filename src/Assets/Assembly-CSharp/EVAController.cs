/*
 * Steers a character floating outside a ship. Input, rotated by the camera's angle, is added to
 * the current velocity, so thrust accumulates with no drag applied here. Every frame with input
 * sends a move request.
 */
using UnityEngine;

public class EVAController : Controller {

	private Rigidbody2D rigidbody2d;

	// Use this for initialization
	void Start () {
		rigidbody2d = GetComponent<Rigidbody2D> ();
	}
	
	// Update is called once per frame
	void Update () {

		GameController.mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, GameController.mainCamera.transform.position.z);

		Vector2 move = new Vector2( Input.GetAxis ("Horizontal")*0.05f,Input.GetAxis ("Vertical")*0.05f);
		if ( move.magnitude > Mathf.Epsilon){
			rigidbody2d.velocity += move.Rotate(GameController.mainCamera.transform.rotation.eulerAngles.z);
			transform.rotation = Quaternion.AngleAxis(rigidbody2d.velocity.ToAngle(), Vector3.forward);
			Requests.move(gameObject);
		}
	}
}
