/*
 * Drives a character walking inside a spaceship. Each frame it centres the camera on the character
 * and turns it with the ship's interior. It sets velocity from input relative to that interior and
 * tells the network layer when velocity changes. Space requests an EVA, and "e" hands input to the
 * first nearby seat's ModuleController. Seats are tracked through trigger enter and exit.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharController : Controller {

	private List<GameObject> closeControllers = new List<GameObject>();

	private Rigidbody2D rigidbody2d;

	public int largeSpaceShipID;
	public GameObject spaceShipInternals;
	private Vector2 oldVelocity = Vector2.zero;

	// Use this for initialization
	void Start () {
		rigidbody2d = GetComponent<Rigidbody2D> ();

	}
	
	// Update is called once per frame
	void Update () {

		GameController.mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, GameController.mainCamera.transform.position.z);
		GameController.mainCamera.transform.rotation = spaceShipInternals.transform.rotation;

		// Velocity is cleared every frame, so the character stops as soon as input is released and
		// carries no momentum.
		rigidbody2d.velocity = Vector2.zero;
		Vector2 move = new Vector2( Input.GetAxis ("Horizontal")*5f,Input.GetAxis ("Vertical")*5f);
		if ( move.magnitude > Mathf.Epsilon){
			// Input is rotated by the interior's z angle, so "up" follows the ship rather than the
			// screen.
			rigidbody2d.velocity += move.Rotate(spaceShipInternals.transform.rotation.eulerAngles.z);
			transform.localRotation = Quaternion.AngleAxis(move.ToAngle(), Vector3.forward);
		}

		// Comparing with the last sent velocity sends one move per change: steady input at an
		// unchanged ship angle sends once, and releasing it sends once more for zero.
		if ( rigidbody2d.velocity != oldVelocity) {
			Requests.move(gameObject);
			oldVelocity = rigidbody2d.velocity;
		}

		if ( Input.GetKeyDown("space") ) {
			Requests.EVA(gameObject.GetComponent<SharedGameObject>().id);
		}

		// This component is disabled before the seat's module is enabled so only one of them reads
		// input; the module gets this reference so it can hand control back.
		if ( Input.GetKeyDown("e") && closeControllers.Count >0 ){
			enabled = false;
			closeControllers[0].transform.parent.gameObject.GetComponent<ModuleController>().setCharController(this);
			closeControllers[0].transform.parent.gameObject.GetComponent<ModuleController>().enabled = true;

		}
	}

	void OnTriggerEnter2D(Collider2D collider){
		if ( collider.gameObject.layer == 14 ){ // Seat
			closeControllers.Add (collider.gameObject);
		}
	}

	void OnTriggerExit2D(Collider2D collider){
		if ( collider.gameObject.layer == 14 ){ // Seat
			closeControllers.Remove (collider.gameObject);
		}
	}
}
