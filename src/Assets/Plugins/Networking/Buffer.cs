/*
 * Network message base whose getID supplies the packet code written first.
 */
using System;
using UnityEngine.Networking;


public abstract class Buffer : MessageBase {
	public abstract short getID ();
}
