/*
 * Runs the built example.dll as separate dotnet processes and checks what they print. Each test
 * starts a server and usually joins one client, then drives both by writing lines to their
 * standard input. Closing that input makes each program print its final screen of object, player
 * and camera lines and exit. Run owns one process and its own temporary working folder, where the
 * program writes its log files, and it gathers standard output on a background thread. Every run
 * uses port 16823, so only one server may be up at a time; xUnit runs the tests of one class one
 * after another, which keeps that true.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using Xunit;

// Each job run from its start: the built example as a server and as a client, one at a time on the one port.
public class JobTests {

	[Fact]
	public void serverStartsWithTheShipAndItsOwnPlayer() {
		using Run server = new Run(true);
		string screen = server.end();
		Assert.Contains("object 0 LargeSpaceShip 0 0 0", screen);
		Assert.Contains("object 1 Character 0 0 0", screen);
		Assert.Contains("player 0 1 own", screen);
	}

	[Fact]
	public void clientJoinsAndBothSeeTheSameWorld() {
		using Run server = new Run(true);
		using Run client = Run.join();
		string clientScreen = client.end();
		string serverScreen = server.end();
		foreach (string screen in new[] { clientScreen, serverScreen }) {
			Assert.Contains("object 0 LargeSpaceShip 0 0 0", screen);
			Assert.Contains("object 1 Character 0 0 0", screen);
			Assert.Contains("object 2 Character 1 0.5 0", screen);
		}
		Assert.Contains("camera 1 0.5", clientScreen);
		// On the client, player 1 is tied to object 2, the joining client's character, and own
		// marks the player whose screen this is.
		Assert.Contains("player 0 1 other", clientScreen);
		Assert.Contains("player 1 2 own", clientScreen);
		Assert.Contains("player 0 1 own", serverScreen);
		Assert.Contains("player 1 2 other", serverScreen);
		Assert.Contains("Client connected", server.log("logServer.txt"));
	}

	[Fact]
	public void walkingMovesCharactersOnBothSides() {
		using Run server = new Run(true);
		using Run client = Run.join();
		// Ten up lines move the server's character, object 1, and ten right lines move the
		// client's, object 2. The checks expect about one unit each: object 2 goes from x 1 to
		// near 2, and object 1 from y 0 to near 1.
		server.send("up", 10);
		client.send("right", 10);
		string clientScreen = client.end();
		string serverScreen = server.end();
		foreach (string screen in new[] { clientScreen, serverScreen }) {
			float[] walker = Run.at(screen, "object 2 Character");
			Assert.InRange(walker[0], 1.8f, 2.2f);
			Assert.Equal(0.5f, walker[1]);
		}
		Assert.InRange(Run.at(clientScreen, "object 1 Character")[1], 0.8f, 1.2f);
	}

	[Fact]
	public void evaLeavesWhereTheCharacterStoodAndFlies() {
		using Run server = new Run(true);
		using Run client = Run.join();
		// After space, object 2 shows on both screens as EVA instead of Character. The EVA keeps
		// the y of 0.5 where the character stood while it is steered right.
		client.send("space");
		client.send("", 5);
		client.send("right", 10);
		string clientScreen = client.end();
		string serverScreen = server.end();
		foreach (string screen in new[] { clientScreen, serverScreen }) {
			float[] eva = Run.at(screen, "object 2 EVA");
			Assert.InRange(eva[0], 1.05f, 3f);
			Assert.Equal(0.5f, eva[1]);
		}
	}

	[Fact]
	public void theSeatFliesTheShipAndGivesWalkingBack() {
		using Run server = new Run(true);
		using Run client = Run.join();
		client.send("e");
		client.send("right", 3);
		client.send("e");
		client.send("up", 10);
		client.send("", 10);
		client.send("e");
		client.send("down", 5);
		string clientScreen = client.end();
		string serverScreen = server.end();
		float[] pilot = Run.at(clientScreen, "object 2 Character");
		float[] camera = Run.at(clientScreen, "camera");
		Assert.InRange(pilot[0], 1.7f, 4f);
		Assert.InRange(pilot[1], -0.05f, 0.05f);
		// The camera must equal the pilot after both are rounded to two decimal places.
		Assert.Equal(pilot[0], camera[0], 2);
		Assert.Equal(pilot[1], camera[1], 2);
		Assert.InRange(Run.at(clientScreen, "object 1 Character")[0], 0.4f, 3f);
		// The server's range for object 2, 1.1 to 1.5, does not overlap the client's 1.7 to 4, so
		// the two screens are expected to differ here.
		Assert.InRange(Run.at(serverScreen, "object 2 Character")[0], 1.1f, 1.5f);
	}

	[Fact]
	public void chatReachesServerAndClient() {
		using Run server = new Run(true);
		using Run client = Run.join();
		client.send("say hello");
		server.send("say welcome aboard");
		client.send("", 10);
		string clientScreen = client.end();
		Assert.Contains("hello", clientScreen);
		Assert.Contains("welcome aboard", clientScreen);
		Assert.Contains("hello", server.end());
	}

	[Fact]
	public void leavingIsSeenAndAClientWithNoServerGoesOn() {
		using (Run alone = new Run(false)) {
			// The pattern (.|\n)* lets the match run across lines, so camera 0 0 may come any
			// number of lines after the disconnect message. With no server on the port, the client
			// still runs on to its screen.
			Assert.Matches("Disconnected from server\n(.|\n)*camera 0 0", alone.end());
		}
		using Run server = new Run(true);
		// Disposing right away kills the client process, and the server must notice that as a
		// disconnect.
		Run.join().Dispose();
		server.waitFor("Client Disconnected");
		server.end();
		// The log is read before the using scope ends, because Dispose deletes the folder that
		// holds it.
		Assert.Contains("Client disconnected", server.log("logServer.txt"));
	}
}

/// <summary>
/// One run of the program. It is ended by end, or killed by Dispose, which also deletes its folder.
/// </summary>
sealed class Run : IDisposable {
	private const int serverPort = 16823;
	private readonly string folder = Directory.CreateTempSubdirectory().FullName;
	private readonly StringBuilder output = new StringBuilder();
	private readonly Process process;

	public Run(bool server) {
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
		if (server) start.ArgumentList.Add("-server");
		process = Process.Start(start);
		// The handler runs on a thread of its own, hence the lock. At the end of output line.Data
		// is null, and only a newline is appended.
		process.OutputDataReceived += (sender, line) => { lock (output) output.Append(line.Data + "\n"); };
		process.BeginOutputReadLine();
		// Readiness is any TCP listener on serverPort on this machine, polled for up to about 15
		// seconds.
		if (server) Assert.True(waitUntil(() => IPGlobalProperties.GetIPGlobalProperties().GetActiveTcpListeners().Any(end => end.Port == serverPort)), "server up");
	}

	// A client that has joined the server and got its character
	public static Run join() {
		Run client = new Run(false);
		client.waitFor("Connected");
		client.send("", 10);
		return client;
	}

	public void send(string line, int times = 1) {
		for (int i = 0; i < times; i++) process.StandardInput.WriteLine(line);
	}

	public void waitFor(string text) {
		// Contains searches all output printed so far, so a match in earlier lines counts too. The
		// text doubles as the assert's failure message.
		Assert.True(waitUntil(() => printed().Contains(text)), text);
	}

	// Lets the last messages arrive, then ends the input: the program prints its screen
	public string end() {
		send("", 15);
		process.StandardInput.Close();
		Assert.True(process.WaitForExit(30000));
		// The timed wait fails the test after 30 seconds. The untimed wait returns only once the
		// redirected output has been read to its end, so printed then holds every line.
		process.WaitForExit();
		return printed();
	}

	public string log(string name) {
		return File.ReadAllText(Path.Combine(folder, name));
	}

	// The numbers on the screen's line that starts so: x, y and for an object its angle
	public static float[] at(string screen, string start) {
		// First throws if no line starts with the text and a space. For object 2 Character 1 0.5 0
		// with start object 2 Character, it returns {1, 0.5, 0}. The invariant culture reads the
		// dot as the decimal point whatever the machine's locale.
		string line = screen.Split('\n').First(printed => printed.StartsWith(start + " "));
		return line.Substring(start.Length + 1).Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
	}

	public void Dispose() {
		// After end the process has already exited, so only the folder is deleted; otherwise the
		// program is killed first.
		if (!process.HasExited) process.Kill();
		process.WaitForExit();
		Directory.Delete(folder, true);
	}

	private string printed() {
		lock (output) return output.ToString();
	}

	private static bool waitUntil(Func<bool> done) {
		// done is checked at most 300 times with 50 ms sleeps, about 15 seconds, then once more,
		// so the result reflects the last state.
		for (int i = 0; i < 300 && !done(); i++) Thread.Sleep(50);
		return done();
	}
}
