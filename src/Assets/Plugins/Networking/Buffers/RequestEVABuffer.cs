using UnityEngine.Networking;

public class RequestEVABuffer : RequestBuffer {

	public int id; // id of the character that wnats to leave the spaceship

	public RequestEVABuffer() :base() {
	}

	public override short getID (){ return PacketCode.RequestEVA; }

	public override void Serialize (NetworkWriter writer){
		writer.WritePackedUInt32 ((uint)id);
	}

	public override void Deserialize (NetworkReader reader){
		id = (int)reader.ReadPackedUInt32 ();
	}
}
