/*
 * Announces a player to clients: player id, the id of their main character, and whether the
 * receiver is that player. Sending also runs Actions.newPlayer locally.
 */
using UnityEngine.Networking;

public class NewPlayerBuffer : ActionBuffer {

	public int playerID;
	public int characterID; // ID of the main character of the new player
	public bool isSelf;

	public NewPlayerBuffer() :base() {
	}

	public override short getID (){ return PacketCode.NewPlayer; }

	public override void sendToAllAndExecute(){
		sendToAll ();
		Actions.newPlayer (this);
	}

	/// <summary>
	/// Reaches every client except connectionID, then applies locally.
	/// </summary>
	public void sendToNonNewAndExecute(int connectionID){
		NetworkManager.toClients (this, connectionID);
		Actions.newPlayer (this);
	}

	/// <summary>
	/// Ids are packed as unsigned, so a negative id reads back correctly only through the matching
	/// int cast.
	/// </summary>
	public override void Serialize (NetworkWriter writer){
		writer.WritePackedUInt32 ((uint)playerID);
		writer.WritePackedUInt32 ((uint)characterID);
		writer.Write(isSelf);
	}

	public override void Deserialize (NetworkReader reader){
		playerID = (int)reader.ReadPackedUInt32 ();
		characterID = (int)reader.ReadPackedUInt32 ();
		isSelf = reader.ReadBoolean ();
	}
}
