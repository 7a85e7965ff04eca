using UnityEngine;
using UnityEngine.Networking;

public class Immortal : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Log.reset ();
		NetworkManager.initConnection ();
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
		while (NetworkManager.manageNetworkInputs());

		NetworkManager.tryToSend ();
	}
}
