/*
 * Links a player id to its character controller and its active controller.
 */
using UnityEngine;

public class Player {

	public static int nextID = 0;

	public int id;
	public Controller currentController;
	public Controller characterController;

}
