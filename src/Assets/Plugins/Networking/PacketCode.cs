using UnityEngine.Networking;

public class PacketCode {
	public const short Message = 100; // no owner
	public const short Move = 200; // owner : non owner if sent by owner, server if sent by server
	public const short EVA = 201; // owner
	public const short Spawn = 202; // server
	public const short ControllerChange = 203; // non owner
	public const short NewPlayer = 204; // server

	public const short RequestMessage = 300; // no owner
	public const short RequestMove = 301; // owner
	public const short RequestEVA = 302; // owner
	public const short RequestControllerChange = 303; // non owner

}
