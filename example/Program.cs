// The start: Unity's part of loading the scene and running its frames.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

// Builds an inactive set of templates (a character, an EVA, and a large ship with collider,
// command and seat) and a GameController that holds the camera and the templates. It then runs one
// frame per console line, or an empty frame when no line is waiting, and sends "say " lines
// through Requests.sendMessage instead of using them as keys. When input ends, it prints the
// camera, the shared objects and the players. The invariant culture makes the decimals print with
// a dot.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

GameObject camera = new GameObject("Main Camera");
camera.transform.position = new Vector3(0, 0, -10);

GameObject templates = new GameObject("Templates");
// Kept inactive so the engine's walk over active objects skips every template: its behaviours
// never wake and its bodies never move. Copies are still live, because Instantiate copies the
// activeSelf of the copied object, not of Templates.
templates.SetActive(false);
GameObject character = child(child(templates, "Characters"), "char0");
character.AddComponent<SharedGameObject>().type = ObjectType.Character;
character.AddComponent<Rigidbody2D>();
character.AddComponent<CircleCollider2D>().radius = 0.5f;
// Copies also start disabled, since Instantiate carries public fields such as enabled over to
// them.
character.AddComponent<CharController>().enabled = false;
GameObject eva = child(child(templates, "EVAs"), "eva0");
eva.AddComponent<SharedGameObject>().type = ObjectType.EVA;
eva.AddComponent<Rigidbody2D>();
eva.AddComponent<EVAController>();
GameObject ship = child(child(templates, "LargeSpaceShips"), "lss0");
ship.AddComponent<LargeSpaceShip>().type = ObjectType.LargeSpaceShip;
GameObject collider = child(ship, "Collider");
collider.AddComponent<Rigidbody2D>();
collider.AddComponent<SpaceShipCollider>();
GameObject internals = child(ship, "Internals");
child(internals, "Characters");
GameObject command = child(internals, "Command");
command.AddComponent<CommandController>().enabled = false;
GameObject seat = child(command, "Seat");
seat.layer = 14;
seat.transform.localPosition = new Vector3(2, 0);
seat.AddComponent<CircleCollider2D>().radius = 0.5f;

GameController gameController = new GameObject("GameController").AddComponent<GameController>();
gameController.mainCameraNonStatic = camera;
gameController.templates = templates.transform;
new GameObject("Immortal").AddComponent<Immortal>();

BlockingCollection<string> lines = new BlockingCollection<string>();
// The thread is a background thread, so a blocked ReadLine does not keep the process alive.
// CompleteAdding at end of input makes IsCompleted true once the queue is drained, and that ends
// the main loop.
new Thread(() => {
	for (string line; (line = Console.ReadLine()) != null;) lines.Add(line);
	lines.CompleteAdding();
}) { IsBackground = true }.Start();

while (!lines.IsCompleted) {
	string keys;
	// TryTake does not wait, so with no line ready the frame gets no keys and the game keeps
	// running.
	if (!lines.TryTake(out keys)) keys = "";
	if (keys.StartsWith("say ")) {
		Requests.sendMessage(keys.Substring(4));
		keys = "";
	}
	Engine.frame(keys);
	// 20 ms matches Time.fixedDeltaTime of 0.02, so one frame is one physics step.
	Thread.Sleep(20);
}

Vector3 eye = GameController.mainCamera.transform.position;
Console.WriteLine($"camera {eye.x:0.##} {eye.y:0.##}");
foreach (GameObject obj in GameController.listSharedGameObjects) {
	SharedGameObject shared = obj.GetComponent<SharedGameObject>();
	Vector3 at = obj.transform.position;
	float angle = obj.transform.rotation.eulerAngles.z;
	Console.WriteLine($"object {shared.id} {shared.type} {at.x:0.##} {at.y:0.##} {angle:0.##}");
}
foreach (Player player in GameController.players.Values) {
	int characterID = player.characterController.GetComponent<SharedGameObject>().id;
	string whose = player == GameController.player ? "own" : "other";
	Console.WriteLine($"player {player.id} {characterID} {whose}");
}

static GameObject child(GameObject parent, string name) {
	GameObject made = new GameObject(name);
	made.transform.parent = parent.transform;
	return made;
}
