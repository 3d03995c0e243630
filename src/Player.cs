using UnityEngine;

/// <summary>
/// The player's ship; its health goes down in the fights, and the save-me's life brings it back up.
/// </summary>
public class Player : MonoBehaviour {

	public int health;

	void curePlayer(){
		health = health + 1;
		GameObject.Find("UI").SendMessage("setHealth", health);
	}
}
