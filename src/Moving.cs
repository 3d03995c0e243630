using UnityEngine;

/// <summary>
/// Scrolls the cloud texture offset in quarter steps and slides the object within one tile length.
/// </summary>
public class Moving : MonoBehaviour {
	
	public float scrollSpeed;
	public float tileSizeZ;
	
	private Vector2 savedOffset;
	private Vector3 startPosition;
	
	// Use this for initialization
	void Start () {
		startPosition = transform.position;
		savedOffset = renderer.sharedMaterial.GetTextureOffset("_MainTex");
	}
	
	// Update is called once per frame
	void Update () {
		// Animation of Offset for rolling clouds
		//clamp the x offset to numbers Betwee 0 and 4
		float nx = Mathf.Repeat (Time.time * scrollSpeed, tileSizeZ * 4);
		
		//scale x to between 0 and 1 to have the range
		nx /= tileSizeZ;
		
		//floor x to an integer to have border reset
		nx = Mathf.Floor(nx);
		
		//scale it down a little to make the fix
		//to the logic of the tilling easier
		nx /= 4;
		
		//combine  it with the saved y value
		Vector2 offset = new Vector2(nx, savedOffset.y); 
		//assign it the new offset
		renderer.sharedMaterial.SetTextureOffset("_MainTex",offset);
		
		
		// animation to move the world
		float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
		// The position repeats every tileSizeZ units, so the object moves back to its start each
		// tile.
		transform.position = startPosition + Vector3.right * newPosition;
	}
	
	void OnDisable(){
		// The offset is set on the shared material, which keeps it between runs, so the value
		// saved in Start is put back here.
		renderer.sharedMaterial.SetTextureOffset("_MainTex",savedOffset);
	}
}
