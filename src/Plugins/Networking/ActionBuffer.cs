/*
 * Base for action buffers, adding helpers that pass the buffer to NetworkManager for all clients
 * or one connection.
 */
using System;
using UnityEngine.Networking;

public abstract class ActionBuffer : Buffer {

	public abstract void sendToAllAndExecute();
	
	public void sendToAll(){
		NetworkManager.toClients (this);
	}
		
	public void sendToClient(int connectionID) {
		NetworkManager.toClient(this, connectionID);		
	}


}
