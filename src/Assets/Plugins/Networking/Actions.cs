/*
 * Applies replicated actions. Each action has a NetworkReader overload that decodes its buffer and
 * forwards it to a buffer overload, which buffers also call directly after broadcasting. Objects
 * are found by id in GameController.sharedGameObjects, so a spawn must come before any move, EVA
 * or player record naming its id.
 */
using UnityEngine;
using UnityEngine.Networking;

public abstract class Actions {
	
	public static void writeMessage (NetworkReader message) { 
		MessageBuffer buffer = message.ReadMessage<MessageBuffer>();
		writeMessage (buffer);
	}
		
	public static void writeMessage (MessageBuffer buffer){
		Debug.Log (buffer.message);
	}

	public static void move (NetworkReader message) { 
		MoveBuffer buffer = message.ReadMessage<MoveBuffer>();
		move (buffer, false);
	}

	public static void move (MoveBuffer buffer, bool isSelf = true){

		GameObject obj = GameController.sharedGameObjects [buffer.id];



		// Every moved object is placed at z = -1.
		Vector3 vec = new Vector3 (buffer.position.x, buffer.position.y, -1);

		// Position snaps only when more than 0.2 units off: local x 1.0 against received 1.1 is
		// kept, against 1.5 it snaps. Velocity and rotation are always overwritten.
		if ( (obj.transform.localPosition - vec).magnitude > 0.2f) obj.transform.localPosition = vec;
		obj.GetComponent<Rigidbody2D> ().velocity = buffer.speed;
		obj.GetComponent<Rigidbody2D>().rotation = buffer.rotation;
	}

	public static void EVA (NetworkReader message){
		EVABuffer buffer = message.ReadMessage<EVABuffer>();
		EVA (buffer);
	}
	public static void EVA (EVABuffer buffer){

		GameObject charGameObject = GameController.sharedGameObjects[buffer.id];
		Debug.Assert (charGameObject.GetComponent<CharController> () != null);

		// The EVA object reuses the character's id and its position and z angle. It takes the
		// velocity of the ship's Collider body, a sibling of the interior, so it leaves moving
		// with the ship.
		GameObject evaGameObject = GameController.instantiate (buffer.id, TemplateManager.getTemplate(ObjectType.EVA,0), charGameObject.transform.position, charGameObject.transform.rotation.eulerAngles.z, charGameObject.GetComponent<CharController>().spaceShipInternals.transform.parent.FindChild("Collider").GetComponent<Rigidbody2D>().velocity);
		// The id already exists, so this goes through updateNewSharedGameObject rather than the
		// register call used by spawn.
		GameController.updateNewSharedGameObject (evaGameObject);
	}

	public static void spawn(NetworkReader message){
		SpawnBuffer buffer = message.ReadMessage<SpawnBuffer>();
		spawn (buffer);
	}

	public static void spawn (SpawnBuffer buffer){
		
		GameObject newGameObject = GameController.instantiate (buffer.id, TemplateManager.getTemplate(buffer.type, buffer.index), buffer.position, buffer.rotation);

		// Characters must name a parent ship. Ships are appended to largeSpaceShips, so
		// parentSpaceShipID is an index in spawn order: the second ship spawned is 1.
		if ( buffer.type == ObjectType.Character ){
			Debug.Assert (buffer.parentSpaceShipID != -1);
		} else if ( buffer.type == ObjectType.LargeSpaceShip ){
			GameController.largeSpaceShips.Add(newGameObject);
		}

		if ( buffer.parentSpaceShipID != -1 ){
			newGameObject.transform.parent = GameController.largeSpaceShips[buffer.parentSpaceShipID].transform.FindChild ("Internals/Characters");
			newGameObject.GetComponent<CharController>().largeSpaceShipID = buffer.parentSpaceShipID;
			// The parent is Internals/Characters, so its parent, Internals, becomes the interior
			// the CharController follows.
			newGameObject.GetComponent<CharController>().spaceShipInternals = newGameObject.transform.parent.parent.gameObject;
		}
		GameController.registerNewSharedGameObject (newGameObject);
	}

	public static void newPlayer (NetworkReader message) { 
		NewPlayerBuffer buffer = message.ReadMessage<NewPlayerBuffer>();
		newPlayer (buffer);
	}

	public static void newPlayer (NewPlayerBuffer buffer) { 
		Player newPlayer = new Player ();
		newPlayer.id = buffer.playerID;
		newPlayer.characterController = GameController.sharedGameObjects [buffer.characterID].GetComponent<CharController> ();
		newPlayer.currentController = newPlayer.characterController;

		GameController.players [newPlayer.id] = newPlayer;

		// Only the local player's character controller is switched on; other players' records are
		// stored untouched.
		if (buffer.isSelf) {
			Debug.Assert (GameController.player == null);
			GameController.player = newPlayer;
			newPlayer.characterController.enabled = true;
		} else {
			//NOTHING Happens
		}
	}
}
