using UnityEngine.Networking;

public class RequestMessageBuffer : RequestBuffer {

	public string message;

	public RequestMessageBuffer() :base() {
	}

	public override short getID (){ return PacketCode.RequestMessage; }

	public override void Serialize (NetworkWriter writer){
		//Note: will only write the first 32767 byte segment
		writer.Write (message);

	}

	public override void Deserialize (NetworkReader reader){
		//Note: will only read the first 32767 byte segment
		message = reader.ReadString ();

	}
}
