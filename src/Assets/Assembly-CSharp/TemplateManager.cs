/*
 * Keeps template objects per object type, filled by init from fixed child paths, and looks them up
 * by type and index. init must run before getTemplate.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class TemplateManager {


	private static List<GameObject> chars = new List<GameObject>();
	private static List<GameObject> EVAs= new List<GameObject>();
	private static List<GameObject> largeSpaceShips= new List<GameObject>();

	public static void init(Transform templates){
		
		chars.Add (templates.FindChild("Characters/char0").gameObject);
		EVAs.Add (templates.FindChild("EVAs/eva0").gameObject);
		largeSpaceShips.Add (templates.FindChild("LargeSpaceShips/lss0").gameObject);

	}

	public static GameObject getTemplate (ObjectType type, int index){
		switch(type){
			case ObjectType.Character:
				// init fills only index 0 of each list, so any other index throws
				// ArgumentOutOfRangeException.
				return chars[index];
			case ObjectType.EVA:
				return EVAs[index];
			case ObjectType.LargeSpaceShip:
				return largeSpaceShips[index];
			// An unhandled type asserts and returns null.
			default:
				Debug.Assert(false);
				return null;
		}
	}
}
