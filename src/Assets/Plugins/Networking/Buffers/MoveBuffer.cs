/*
 * Move broadcast to clients: object id, position, speed and z rotation. Sending also applies the
 * move locally through Actions.move. Serialize and Deserialize must keep the same field order.
 */
using UnityEngine;
using UnityEngine.Networking;

public class MoveBuffer : ActionBuffer {

	public int id;
	public Vector2 position;
	public Vector2 speed;
	public float rotation;

	public MoveBuffer() :base() {
	}

	public override short getID (){ return PacketCode.Move; }

	public override void sendToAllAndExecute(){
		sendToAll ();
		Actions.move (this,true);
	}

	/// <summary>
	/// Sends to every client except connectionID and applies the move here too.
	/// </summary>
	public void sendToNonOwnerAndExecute(int connectionID){
		NetworkManager.toClients (this, connectionID);
		Actions.move (this,true);
	}

	public override void Serialize (NetworkWriter writer){
		writer.WritePackedUInt32 ((uint)id);
		writer.Write (position);
		writer.Write (speed);
		writer.Write (rotation);
	}
	public override void Deserialize (NetworkReader reader){
		id = (int)reader.ReadPackedUInt32 ();
		position = reader.ReadVector2 ();
		speed = reader.ReadVector2 ();
		rotation = reader.ReadSingle ();
	}
}
