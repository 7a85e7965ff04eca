/*
 * Declares a callback type that receives a network message reader.
 */
using UnityEngine.Networking;

public delegate void NetworkReaderDelegate(NetworkReader reader);
