using UnityEngine;

public abstract class ModuleController : MonoBehaviour {

	// The shared GameObject that this Controller shares
	protected GameObject spaceShip;

	// Since the collider is a child of this GameObject
	// Typically attributes to be changed by attached class the parent class instead of changing the value itself, especially it is necessary to fetch those setting every frame
	protected GameObject spaceShipCollider;
	protected Rigidbody2D spaceShipColliderRigidbody2d;

	protected CharController charController;

	// Use this for initialization
	void Start () {
		spaceShip = gameObject.transform.parent.parent.gameObject;
		spaceShipCollider = spaceShip.transform.FindChild ("Collider").gameObject;
		spaceShipColliderRigidbody2d = spaceShipCollider.GetComponent<Rigidbody2D>();
	}

	public void setCharController(CharController newCharController){
		charController = newCharController;
	}
}
