using UnityEngine;


// Stores various commonly needed game state data
// (like current score and a reference to the GameManager object)
public static class TankGame
{
	public static int PlayerScore = 0;
	public static GameManager TankGameManager = null;
}
