using UnityEngine;

public abstract class SpaceShip : SharedGameObject
{
    protected SpaceShip() { }

	// Use this for initialization
	new void Start ()
    {
	}

	// Update is called once per frame
	new void Update ()
    {
	}
}
