using UnityEngine;

/// <summary>
/// The player's car: drives ahead along z at PlayerSpeed while alive. A crash clears isAlive, and then it
/// stands still with a speed of 0.
/// </summary>
public class Player : MonoBehaviour {
	//speed in units per second
	public float PlayerSpeed;
	//cleared by a crash
	public bool isAlive = true;
	
	// FixedUpdate is called once per fixed framerate frame
	void FixedUpdate () {
	 if(isAlive){
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z+PlayerSpeed*Time.fixedDeltaTime);
	 }
	 else {
		PlayerSpeed = 0;
	 }
	}
}
