using UnityEngine;

public abstract class SpaceShip : SharedGameObject
{
    /// <summary>
    /// Protected so only derived ship types can construct it.
    /// </summary>
    protected SpaceShip() { }

	// Use this for initialization
	void Start ()
    {
	}

	// Update is called once per frame
	void Update ()
    {
	}
}
