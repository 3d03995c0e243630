/*
 * Stores a target, speed and offset; Start is empty.
 */
using UnityEngine;

public class Snake : MonoBehaviour {
	
	public GameObject Target;
	public float speed;
	public float OffSet;
	
	
	void Start () {
		
	}
}
