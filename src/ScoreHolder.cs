/*
 * Keeps one high score in a static field, shared app-wide, starting at zero.
 */
using UnityEngine;

public static class ScoreHolder 
{

	public static int HighScore;
	
}
