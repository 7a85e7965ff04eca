// A stand-in for the Unity engine: UnityEngine.Networking's messages, writer and reader.
using System.IO;

namespace UnityEngine.Networking {
	public class MessageBase {
		public virtual void Serialize(NetworkWriter writer) {
		}

		public virtual void Deserialize(NetworkReader reader) {
		}
	}

	public class NetworkWriter {
		private MemoryStream stream = new MemoryStream();
		private BinaryWriter writer;

		public NetworkWriter() {
			writer = new BinaryWriter(stream);
		}

		public void Write(short value) {
			writer.Write(value);
		}

		public void Write(int value) {
			writer.Write(value);
		}

		public void Write(float value) {
			writer.Write(value);
		}

		public void Write(bool value) {
			writer.Write(value);
		}

		public void Write(string value) {
			writer.Write(value);
		}

		public void Write(Vector2 value) {
			writer.Write(value.x);
			writer.Write(value.y);
		}

		/// <summary>
		/// Uses BinaryWriter's 7-bit encoding rather than Unity's packed format, so the bytes
		/// differ from Unity's writer, though values still round-trip through ReadPackedUInt32.
		/// </summary>
		public void WritePackedUInt32(uint value) {
			writer.Write7BitEncodedInt((int)value);
		}

		public byte[] AsArray() {
			return stream.ToArray();
		}
	}

	public class NetworkReader {
		private BinaryReader reader;

		public NetworkReader(byte[] buffer) {
			reader = new BinaryReader(new MemoryStream(buffer));
		}

		public short ReadInt16() {
			return reader.ReadInt16();
		}

		public int ReadInt32() {
			return reader.ReadInt32();
		}

		public float ReadSingle() {
			return reader.ReadSingle();
		}

		public bool ReadBoolean() {
			return reader.ReadBoolean();
		}

		public string ReadString() {
			return reader.ReadString();
		}

		public Vector2 ReadVector2() {
			return new Vector2(reader.ReadSingle(), reader.ReadSingle());
		}

		public uint ReadPackedUInt32() {
			return (uint)reader.Read7BitEncodedInt();
		}

		public T ReadMessage<T>() where T : MessageBase, new() {
			T message = new T();
			message.Deserialize(this);
			return message;
		}
	}
}
