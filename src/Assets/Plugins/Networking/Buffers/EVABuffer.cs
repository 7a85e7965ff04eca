/*
 * Carries the id of a character leaving its ship as a packed unsigned integer. sendToAllAndExecute
 * broadcasts it first and then runs the EVA locally.
 */
using UnityEngine.Networking;

public class EVABuffer : ActionBuffer {

	public int id; // id of the character that leaves the spaceship

	public EVABuffer() :base() {
	}

	public override short getID (){ return PacketCode.EVA; }

	public override void sendToAllAndExecute(){
		sendToAll ();
		Actions.EVA (this);
	}

	public override void Serialize (NetworkWriter writer){
		writer.WritePackedUInt32 ((uint)id);
	}

	public override void Deserialize (NetworkReader reader){
		id = (int)reader.ReadPackedUInt32 ();
	}
}
