/*
 * Static entry points for writing and reading an ArrayList of positions, with a fixed file name
 * kept in fileName.
 */
using UnityEngine;
using System.Collections;

public static class NinjaJumpDataCollector {
	static string fileName = "MyFile.txt"; //declare the file name
	
	public static void WritePositions(ArrayList positions)
	{
	}
	
	public static ArrayList ReadPositions()
	{
		return null;
	}
}
