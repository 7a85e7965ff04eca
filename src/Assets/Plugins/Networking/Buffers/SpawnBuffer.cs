using System;
using UnityEngine;
using UnityEngine.Networking;

public class SpawnBuffer : ActionBuffer {

	public ObjectType type;
	public int index; // Index of the template of the object in its category
	public Vector2 position;
	public float rotation;
	public int id;

	public int parentSpaceShipID; // -1 if parent is this object's scene, not a spaceship. Is important to register a new character in the right spaceship

	public SpawnBuffer() :base() {
	}

	public override short getID (){ return PacketCode.Spawn; }

	public override void sendToAllAndExecute(){
		sendToAll ();
		Actions.spawn (this);
	}

	public override void Serialize (NetworkWriter writer){
		writer.Write ((int)type);
		writer.WritePackedUInt32 ((uint)index);
		writer.Write (position);
		writer.Write (rotation);
		writer.WritePackedUInt32 ((uint)id);
		writer.WritePackedUInt32 ((uint)parentSpaceShipID);
	}

	public override void Deserialize (NetworkReader reader){
		type = (ObjectType)reader.ReadInt32 ();
		index = (int) reader.ReadPackedUInt32 ();
		position = reader.ReadVector2 ();
		rotation = reader.ReadSingle ();
		id = (int)reader.ReadPackedUInt32 ();
		parentSpaceShipID = (int)reader.ReadPackedUInt32 ();
	}
}
