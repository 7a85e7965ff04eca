/*
 * Checks parts of the program's rules in-process, with no network. It covers the listed message
 * buffers surviving a write and read through NetworkWriter and NetworkReader, the vector angle
 * helpers, NetworkManager's connection flag and the per-frame drift of a Moving component.
 */
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

public class RulesTests {

	// As NetworkManager.encode writes a buffer and decode reads it back
	private static T roundTrip<T>(T buffer) where T : Buffer, new() {
		NetworkWriter writer = new NetworkWriter();
		writer.Write(buffer.getID());
		buffer.Serialize(writer);
		NetworkReader reader = new NetworkReader(writer.AsArray());
		// The stream must start with the buffer's own id. ReadMessage then builds a new T from the
		// rest, which is why T needs a parameterless constructor.
		Assert.Equal(buffer.getID(), reader.ReadInt16());
		return reader.ReadMessage<T>();
	}

	[Fact]
	public void everyBufferComesBackWithItsFields() {
		Vector2 position = new Vector2(1.5f, -2f);
		Vector2 speed = new Vector2(0, 5);

		Assert.Equal(7, roundTrip(new EVABuffer { id = 7 }).id);
		Assert.Equal(8, roundTrip(new RequestEVABuffer { id = 8 }).id);
		Assert.Equal("hi", roundTrip(new MessageBuffer { message = "hi" }).message);
		Assert.Equal("yo", roundTrip(new RequestMessageBuffer { message = "yo" }).message);

		MoveBuffer move = roundTrip(new MoveBuffer { id = 3, position = position, speed = speed, rotation = 90 });
		Assert.Equal((3, position, speed, 90f), (move.id, move.position, move.speed, move.rotation));
		RequestMoveBuffer request = roundTrip(new RequestMoveBuffer { id = 4, position = position, speed = speed, rotation = 45 });
		Assert.Equal((4, position, speed, 45f), (request.id, request.position, request.speed, request.rotation));

		NewPlayerBuffer player = roundTrip(new NewPlayerBuffer { playerID = 1, characterID = 2, isSelf = true });
		Assert.Equal((1, 2, true), (player.playerID, player.characterID, player.isSelf));

		SpawnBuffer spawn = roundTrip(new SpawnBuffer { type = ObjectType.LargeSpaceShip, index = 0, position = position, rotation = 30, id = 5, parentSpaceShipID = -1 });
		Assert.Equal((ObjectType.LargeSpaceShip, 0, position, 30f, 5, -1), (spawn.type, spawn.index, spawn.position, spawn.rotation, spawn.id, spawn.parentSpaceShipID));
	}

	[Fact]
	public void vectorsRotateAndGiveTheirAngleInEachQuadrant() {
		// Rotate takes degrees and turns counterclockwise, so (1, 0) by 90 gives (0, 1), compared
		// to four decimals to allow for float error.
		Vector2 turned = new Vector2(1, 0).Rotate(90);
		Assert.Equal(0, turned.x, 4);
		Assert.Equal(1, turned.y, 4);
		Assert.Equal(45, new Vector2(1, 1).ToAngle(), 3);
		Assert.Equal(135, new Vector2(-1, 1).ToAngle(), 3);
		Assert.Equal(225, new Vector2(-1, -1).ToAngle(), 3);
		// ToAngle gives degrees from 0 up to 360, so (1, -1) reads 315, not -45.
		Assert.Equal(315, new Vector2(1, -1).ToAngle(), 3);
	}

	[Fact]
	public void aClientIsConnectedFromItsConnectEventToItsDisconnectEvent() {
		// The flag is reached through the type itself, so it is shared across the test process;
		// the test leaves it disconnected.
		NetworkManager.onConnected(1);
		Assert.True(NetworkManager.isConnectedToServer());
		NetworkManager.onDisconnected(1);
		Assert.False(NetworkManager.isConnectedToServer());
	}

	[Fact]
	public void movingDriftsBySpeedInEachFrame() {
		GameObject drifting = new GameObject("Drifting");
		drifting.AddComponent<Moving>().speed = new Vector2(1, -2);
		Engine.frame("");
		Engine.frame("");
		// Two frames at speed (1, -2) give (0.04, -0.08), so each frame adds speed times 0.02.
		Assert.Equal(0.04f, drifting.transform.position.x, 4);
		Assert.Equal(-0.08f, drifting.transform.position.y, 4);
	}
}
