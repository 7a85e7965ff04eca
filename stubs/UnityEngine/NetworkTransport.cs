// A stand-in for the Unity engine: UnityEngine.Networking's transport, over TCP on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace UnityEngine.Networking {
	public class GlobalConfig {
		public ushort ReactorMaximumReceivedMessages;
		public ushort ReactorMaximumSentMessages;
		public ReactorModel ReactorModel;
	}

	public enum ReactorModel { SelectReactor }

	public enum QosType { ReliableSequenced }

	public class ConnectionConfig {
		private byte channels;

		/// <summary>
		/// The QosType is dropped in this stub, while Unity's ConnectionConfig keeps it for the new
		/// channel.
		/// </summary>
		public byte AddChannel(QosType value) {
			return channels++;
		}
	}

	public class HostTopology {
		public HostTopology(ConnectionConfig defaultConfig, int maxDefaultConnections) {
		}
	}

	public enum NetworkError { Ok, WrongConnection, Timeout }

	public enum NetworkEventType { DataEvent, ConnectEvent, DisconnectEvent, Nothing }

	public static class NetworkTransport {
		private static List<TcpListener> hosts = new List<TcpListener>();
		private static Dictionary<int, Socket> connections = new Dictionary<int, Socket>();
		private static Queue<(NetworkEventType, int)> events = new Queue<(NetworkEventType, int)>();
		private static int nextConnectionId = 1;

		/// <summary>
		/// The config is ignored here, while Unity's Init sets the transport up from it.
		/// </summary>
		public static void Init(GlobalConfig config) {
		}

		public static int AddHost(HostTopology topology, int port) {
			TcpListener listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			hosts.Add(listener);
			return hosts.Count - 1;
		}

		public static int Connect(int hostId, string address, int port, int exceptionConnectionId, out byte error) {
			error = (byte)NetworkError.Ok;
			int id = nextConnectionId++;
			// The connect here blocks until TCP finishes and its outcome is queued at once;
			// Unity's Connect returns without waiting and reports the outcome later through
			// Receive.
			try {
				connections[id] = new TcpClient(address, port).Client;
				events.Enqueue((NetworkEventType.ConnectEvent, id));
			} catch (SocketException) {
				events.Enqueue((NetworkEventType.DisconnectEvent, id));
			}
			return id;
		}

		public static NetworkEventType Receive(out int hostId, out int connectionId, out int channelId, byte[] buffer, int bufferSize, out int receivedSize, out byte error) {
			hostId = channelId = receivedSize = connectionId = 0;
			error = (byte)NetworkError.Ok;
			if (events.Count > 0) {
				(NetworkEventType type, int id) = events.Dequeue();
				connectionId = id;
				if (type == NetworkEventType.DisconnectEvent) error = (byte)NetworkError.Timeout;
				return type;
			}
			foreach (TcpListener host in hosts) {
				if (!host.Pending()) continue;
				connectionId = nextConnectionId++;
				connections[connectionId] = host.AcceptSocket();
				return NetworkEventType.ConnectEvent;
			}
			foreach (KeyValuePair<int, Socket> connection in connections) {
				connectionId = connection.Key;
				if (!connection.Value.Poll(0, SelectMode.SelectRead)) continue;
				try {
					NetworkStream stream = new NetworkStream(connection.Value);
					byte[] size = new byte[4];
					stream.ReadExactly(size);
					receivedSize = BitConverter.ToInt32(size);
					stream.ReadExactly(buffer, 0, receivedSize);
					return NetworkEventType.DataEvent;
				} catch (IOException) {
					connections.Remove(connectionId);
					connection.Value.Close();
					return NetworkEventType.DisconnectEvent;
				}
			}
			return NetworkEventType.Nothing;
		}

		public static bool Send(int hostId, int connectionId, int channelId, byte[] buffer, int size, out byte error) {
			error = (byte)NetworkError.WrongConnection;
			Socket socket;
			if (!connections.TryGetValue(connectionId, out socket)) return false;
			byte[] frame = new byte[size + 4];
			BitConverter.GetBytes(size).CopyTo(frame, 0);
			Array.Copy(buffer, 0, frame, 4, size);
			try {
				socket.Send(frame);
			} catch (SocketException) {
				return false;
			}
			error = (byte)NetworkError.Ok;
			return true;
		}
	}
}
