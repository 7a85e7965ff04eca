using UnityEngine;

public class SpaceShipCollider : MonoBehaviour
{
    private Transform internals;

	// Use this for initialization
	void Start ()
    {
        // Requires a sibling named Internals; otherwise Update throws NullReferenceException.
        internals = transform.parent.FindChild("Internals");
	}

	// Update is called once per frame
	void Update ()
    {
        internals.position = transform.position;
        internals.rotation = transform.rotation;
	}
}
