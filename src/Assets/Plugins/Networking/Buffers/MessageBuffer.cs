using UnityEngine.Networking;

public class MessageBuffer : ActionBuffer {

	public string message;

	public MessageBuffer() :base() {
	}

	public override short getID (){ return PacketCode.Message; }



	public override void sendToAllAndExecute(){
		sendToAll ();
		Actions.writeMessage (this);
	}

	public override void Serialize (NetworkWriter writer){
		//Note: will only write the first 32767 byte segment
		writer.Write (message);

	}

	public override void Deserialize (NetworkReader reader){
		//Note: will only read the first 32767 byte segment
		message = reader.ReadString ();

	}
}
