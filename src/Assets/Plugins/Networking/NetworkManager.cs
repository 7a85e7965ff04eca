/*
 * Runs the transport for both roles. The process is a server when started with -server, otherwise
 * a client that connects to a server on the same machine. initConnection must run first: it starts
 * the transport with one reliable sequenced channel, maps packet codes to handlers, then connects
 * or starts the game. Each frame manageNetworkInputs is called until it finds no event, and
 * outgoing buffers pass through a queue that tryToSend drains in order. A new connection on the
 * server gets the current objects and players replayed before its own character appears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public abstract class NetworkManager {
	
	/// <summary>
	/// Index 0 is the program path, so the flag only counts after it.
	/// </summary>
	private static bool isAServer = Array.IndexOf(Environment.GetCommandLineArgs(), "-server") > 0;
	private static bool connectedToServer = false;
	private static int reliableChannelID;
	private static int hostID;
	private static int serverID;

	/// <summary>
	/// Outgoing pairs of target connection and buffer. An entry stays here until its send succeeds.
	/// </summary>
	private static List<Tuple<int, Buffer>> toSend = new List<Tuple<int, Buffer>> ();

	private static List<int> clientIDs = new List<int> ();

	private static Dictionary<short, NetworkReaderDelegate> handlers = new Dictionary<short, NetworkReaderDelegate>();

	public static void initConnection(){

		GlobalConfig gConfig = new GlobalConfig ();
		gConfig.ReactorMaximumReceivedMessages = 10000;
		gConfig.ReactorMaximumSentMessages = 10000;
		gConfig.ReactorModel = ReactorModel.SelectReactor;
		NetworkTransport.Init (gConfig);

		ConnectionConfig config = new ConnectionConfig ();
		// Every send uses this single channel, so messages arrive in sending order.
		reliableChannelID = config.AddChannel (QosType.ReliableSequenced);

		// Allows at most 64 connections.
		HostTopology topology = new HostTopology (config, 64);
		// Server and client bind different ports so both can run on one machine; the client dials
		// 16823.
		if (isAServer) hostID = NetworkTransport.AddHost (topology, 16823);
		else hostID = NetworkTransport.AddHost (topology, 16822);




		registerHandler( PacketCode.Message, Actions.writeMessage );
		registerHandler( PacketCode.Move, Actions.move );
		registerHandler( PacketCode.EVA, Actions.EVA );
		registerHandler( PacketCode.Spawn, Actions.spawn );
		registerHandler( PacketCode.NewPlayer, Actions.newPlayer );


		registerHandler( PacketCode.RequestMessage, Requests.sendMessage);
		registerHandler( PacketCode.RequestEVA, Requests.EVA );



		if (!isAServer) {
			byte error;
			NetworkTransport.Connect (hostID, "127.0.0.1", 16823, 0, out error);
		} else {
			GameController.initGame ();
		}
	}

	/// <summary>
	/// Returns false only when no event is waiting, so a while loop on it drains all pending
	/// events. Errors are logged, but the event is still handled.
	/// </summary>
	public static bool manageNetworkInputs(){
		int recHostId; 
		int connectionId; 
		int channelId; 
		// decode reads from the start of this 1024-byte array and does not use dataSize.
		byte[] recBuffer = new byte[1024]; 
		int bufferSize = 1024; 
		int dataSize; 
		byte error; 
		NetworkEventType recNetworkEvent = NetworkTransport.Receive(out recHostId, out connectionId, out channelId, recBuffer, bufferSize, out dataSize, out error); 
		switch (error){
		case (byte)NetworkError.Ok:
			break;
		case (byte)NetworkError.Timeout:
			break;
		default:
			Debug.LogError ("Network error : "+error);
			break;
		}
		switch (recNetworkEvent) 
		{ 
		case NetworkEventType.Nothing:
			return false;
		case NetworkEventType.ConnectEvent: 
			onConnected (connectionId);
			break; 
		case NetworkEventType.DisconnectEvent: 
			onDisconnected(connectionId);
			break;
		case NetworkEventType.DataEvent:
			decode (recBuffer, connectionId);
			break; 
		}
		return true;
	}

	/// <summary>
	/// On the client, the connection becomes serverID, which toServer sends to.
	/// </summary>
	public static void onConnected (int connectionID){
		if (isAServer) {
			Log.append ("Client connected");
			Debug.Log ("Client Connected");
			registerNewPlayer (connectionID);
		} else {
			serverID = connectionID;
			connectedToServer = true;
			Log.append ("Client connected");
			Debug.Log ("Connected");
		}
	}

	public static void onDisconnected (int connectionID){
		if (isAServer) {
			Log.append ("Client disconnected");
			Debug.Log ("Client Disconnected");
			clientIDs.Remove (connectionID);
		} else {
			Debug.Assert (false);
			connectedToServer = false;
			Log.append ("Client disconnected");
			Debug.Log ("Disconnected from server");
		}
	}

	public static bool isServer() {
		return isAServer;
	}

	public static bool isConnectedToServer() {
		return connectedToServer;
	}




	private static void registerHandler(short messageType, NetworkReaderDelegate lambda){
		handlers.Add (messageType, lambda);
	}


	/// <summary>
	/// The first Int16 is the packet code written by encode. A code missing from the handler table
	/// throws KeyNotFoundException.
	/// </summary>
	private static void decode( byte[] array, int connectionID ){
		NetworkReader reader = new NetworkReader (array);

		short messageType = reader.ReadInt16 ();

		// Move requests bypass the table because Requests.move also needs the sender's connection
		// id.
		if (messageType == PacketCode.RequestMove) {
			Requests.move (reader, connectionID);
		} else handlers [messageType] (reader);
	}

	/// <summary>
	/// Layout: a short packet code, then the buffer's own fields.
	/// </summary>
	private static byte[] encode( Buffer buffer){
		NetworkWriter writer = new NetworkWriter ();

		writer.Write (buffer.getID ());
		buffer.Serialize (writer);

		return writer.AsArray ();
	}
		
	public static void toServer(Buffer buffer){
		toSend.Add (new Tuple<int, Buffer> (serverID, buffer));
		tryToSend ();
	}
		
	/// <summary>
	/// The default of -1 excludes no client.
	/// </summary>
	public static void toClients(Buffer buffer, int exceptConnectionID = -1){
		foreach (int client in clientIDs) {
			if(client != exceptConnectionID ) toSend.Add (new Tuple<int, Buffer> (client, buffer));
		}
		tryToSend ();
	}

	public static void toClient(Buffer buffer, int clientID){
		toSend.Add (new Tuple<int, Buffer> (clientID, buffer));

		tryToSend ();
	}

	/// <summary>
	/// Sends in queue order and stops at the first failure so later messages cannot overtake it.
	/// Example: with A, B, C queued and B failing, A is removed and B, C wait for the next call.
	/// </summary>
	public static void tryToSend(){

		List<Tuple<int,Buffer>> sent = new List<Tuple<int,Buffer>> ();

		foreach (Tuple<int,Buffer> tuple in toSend) {
			byte error;

			byte[] bufferBytes = encode (tuple._2);

			NetworkTransport.Send (hostID, tuple._1, reliableChannelID, bufferBytes, bufferBytes.Length, out error);

			if (error != (byte)NetworkError.Ok) {
				break;
			} else {
				sent.Add (tuple);
			}

		}

		// Removal happens after the loop because changing toSend inside its foreach would throw.
		foreach (Tuple<int,Buffer> tuple in sent ){
			toSend.Remove (tuple);
		}
	}
		

	/// <summary>
	/// Replays state to the new client before adding it to clientIDs, so the spawn and player
	/// broadcasts below reach it exactly once.
	/// </summary>
	private static void registerNewPlayer( int connectionID ){

		//Share already spawned things

		foreach (GameObject obj in GameController.listSharedGameObjects) {
			SpawnBuffer spawnBuffer = new SpawnBuffer ();
			spawnBuffer.type = obj.GetComponent<SharedGameObject> ().type;
			spawnBuffer.index = obj.GetComponent<SharedGameObject> ().index;
			// For large spaceships the pose comes from the first child, not the root.
			if(spawnBuffer.type == ObjectType.LargeSpaceShip) {
				spawnBuffer.position = obj.transform.GetChild(0).position;
				spawnBuffer.rotation = obj.transform.GetChild(0).rotation.eulerAngles.z;
			} else {
				spawnBuffer.position = obj.transform.position;
				spawnBuffer.rotation = obj.transform.rotation.eulerAngles.z;
			}
			spawnBuffer.id = obj.GetComponent<SharedGameObject> ().id;
			// Characters carry the ship id stored on their CharController; other objects use -1.
			if ( spawnBuffer.type == ObjectType.Character ){
				spawnBuffer.parentSpaceShipID = obj.GetComponent<CharController> ().largeSpaceShipID;
			} else {
				spawnBuffer.parentSpaceShipID = -1;
			}

			spawnBuffer.sendToClient (connectionID);
		}

		foreach (Player player in GameController.players.Values) {
			NewPlayerBuffer newPlayerBuffer = new NewPlayerBuffer ();
			newPlayerBuffer.characterID = player.characterController.gameObject.GetComponent<SharedGameObject> ().id;
			newPlayerBuffer.playerID = player.id;
			newPlayerBuffer.isSelf = false;
			newPlayerBuffer.sendToClient (connectionID);
		}

		// From here on, toClients broadcasts include this client.
		clientIDs.Add (connectionID);

		//Spawn person
		int charId = Requests.spawn (ObjectType.Character, 0, new Vector2(1,0.5f), 0, 0);

		//Register his play for all clients
		Requests.newPlayer (charId, connectionID);
	}

}
