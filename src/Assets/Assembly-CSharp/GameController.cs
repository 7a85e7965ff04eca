/*
 * Keeps static registries of shared objects and players, and creates and registers networked
 * objects. Awake copies the scene camera into a static field and passes the template root to
 * TemplateManager. instantiate builds a copy with its pose, velocity and shared id;
 * registerNewSharedGameObject then files it under that id, and updateNewSharedGameObject swaps an
 * existing entry. initGame issues the server's opening spawn and player requests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class GameController : MonoBehaviour {

	public GameObject mainCameraNonStatic;
	public static GameObject mainCamera;

	public static List<GameObject> largeSpaceShips = new List<GameObject> ();

	public static Dictionary<int, GameObject> sharedGameObjects = new Dictionary<int, GameObject>();
	/// <summary>
	/// Indexed by shared id, like the dictionary above, so position i always holds the object with
	/// id i.
	/// </summary>
	public static List<GameObject> listSharedGameObjects = new List<GameObject>();
	public static Dictionary<int, Player> players = new Dictionary<int, Player>();

	public static Player player = null;


	public Transform templates;

	void Awake () {

		initStaticVar ();
		TemplateManager.init (templates);

	}
	
	// Update is called once per frame
	void Update () {

	}

	private void initStaticVar(){
		mainCamera = mainCameraNonStatic;
	}

	public static GameObject instantiate( int id, GameObject original, Vector2 position, float rotation = 0f, Vector2 velocity = default(Vector2)){
		GameObject newGameObject = UnityEngine.Object.Instantiate (original, new Vector3(position.x,position.y), Quaternion.identity);
		newGameObject.transform.Rotate (0, 0, rotation);
		// A zero velocity skips the Rigidbody2D lookup, so objects without that component can
		// still be created.
		if ( velocity.magnitude > 0 ) newGameObject.GetComponent<Rigidbody2D> ().velocity = velocity;

		SharedGameObject sharedGameObject = newGameObject.GetComponent<SharedGameObject> ();
		sharedGameObject.id = id;

		// Characters are placed at z = -1; every other object keeps z = 0.
		if ( newGameObject.GetComponent<CharController>() != null ){
			newGameObject.transform.position = new Vector3 (position.x, position.y, -1);
		}

		// Collects Controllers in this object's children, including inactive ones, into the
		// object's own list. Each Controller's list index becomes its internalID, so equal
		// hierarchies produce equal numbering.
		newGameObject.GetComponentsInChildren<Controller>(true, sharedGameObject.internalControllers);
		for ( int i = 0; i < sharedGameObject.internalControllers.Count; i++){
			sharedGameObject.internalControllers[i].internalID = i;
		}

		return newGameObject;
	}

	public static void destroy(GameObject obj){
		UnityEngine.Object.Destroy(obj);
	}

	public static void registerNewSharedGameObject( GameObject obj ){
		SharedGameObject sharedGameObject = obj.GetComponent<SharedGameObject> ();
		int id = sharedGameObject.id;
		// Ids must arrive in sequence from 0: registering id 3 needs ids 0 to 2 already in the
		// list.
		Debug.Assert ( ! sharedGameObjects.ContainsKey(id));
		sharedGameObjects[id] = obj;
		Debug.Assert ( listSharedGameObjects.Count == id );
		listSharedGameObjects.Add(obj);
	}

	/// <summary>
	/// The id must already be registered, or the dictionary and list lookups throw. The old object
	/// is destroyed before both tables point to the new one.
	/// </summary>
	public static void updateNewSharedGameObject( GameObject obj ){
		SharedGameObject sharedGameObject = obj.GetComponent<SharedGameObject> ();
		int id = sharedGameObject.id;
		UnityEngine.Object.Destroy (sharedGameObjects[id]);
		sharedGameObjects[id] = obj;
		listSharedGameObjects[id] = obj;
	}



	/// <summary>
	/// Runs only on the server: one large spaceship, one character, then a player for that
	/// character.
	/// </summary>
	public static void initGame(){
		Requests.spawn (ObjectType.LargeSpaceShip, 0, Vector2.zero, 0f, -1);
		int charID = Requests.spawn (ObjectType.Character, 0, Vector2.zero, 0f, 0);
		Requests.newPlayer (charID, -1);
	}

}
