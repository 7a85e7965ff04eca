/*
 * Flies the ship from a command seat. The horizontal axis applies torque to the ship's collider
 * body, and the vertical axis adds thrust along its facing. "e" returns control to the seated
 * character.
 */
using UnityEngine;

public class CommandController : ModuleController {

	// Update is called once per frame
	void Update () {

		spaceShipColliderRigidbody2d.AddTorque (-Input.GetAxis("Horizontal"));
		Vector2 move = new Vector2( Input.GetAxis ("Vertical") * 0.1f,0).Rotate(spaceShipCollider.transform.rotation.eulerAngles.z);
		if ( move.magnitude > Mathf.Epsilon){
			spaceShipColliderRigidbody2d.velocity += move;
		}

		// Maybe  too weird...
		GameController.mainCamera.transform.position = new Vector3(transform.position.x, transform.position.y, GameController.mainCamera.transform.position.z);
		

		if ( Input.GetKeyDown("e") ){
			
			enabled = false;
			charController.enabled = true;
			
		}
	}
}
