using UnityEngine;

public class LargeSpaceShip : SpaceShip
{
    public LargeSpaceShip() { }

	// Use this for initialization
	void Start ()
    {
        GameController.largeSpaceShips.Add(gameObject);
	}

	// Update is called once per frame
	void Update ()
    {
	}
}
