/*
 * Per-object network identity: id, category, template index and numbered child Controllers.
 */
using System.Collections.Generic;
using UnityEngine;

public class SharedGameObject : MonoBehaviour {

	public static int nextID = 0;

	public int id;
	public ObjectType type;
	public int index;

	public List<Controller> internalControllers = new List<Controller>();



} 
