/*
 * Base for messages that clients address only to the server.
 */
using System;
using UnityEngine.Networking;

public abstract class RequestBuffer : Buffer{

	public void sendToServer() {
		NetworkManager.toServer (this);
	}
}
