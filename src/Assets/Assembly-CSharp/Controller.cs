using UnityEngine;

public abstract class Controller : MonoBehaviour {
	public int internalID = -1; //given by the Gamecontroller
}
