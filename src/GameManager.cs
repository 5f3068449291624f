using UnityEngine;

/// <summary>
/// Holds the lanes and the car standing in each, and keeps the score and the clock. While the player is
/// alive, each fixed step adds the distance driven to the score and runs the clock; both stop once it is not.
/// </summary>
public class GameManager : MonoBehaviour {
	//lane positions
	public Transform SlotPosition1;
	public Transform SlotPosition2;
	public Transform SlotPosition3;
	public Transform SlotPosition4;
	//car prefab standing in each lane, null when the lane is free
	public Transform SlotMesh1;
	public Transform SlotMesh2;
	public Transform SlotMesh3;
	public Transform SlotMesh4;
	//distance driven plus caught coins
	public float playerScore;
	//scales the player's speed for the speed label
	public float playerSpeedRatio;
	//clock
	public int sHour;
	public int sMin;
	public int sSec;
	//fixed steps run while the player is alive
	int aliveSteps;
	//player Script
	Player player;
	
	public void addScore(int score){
		playerScore += score;
	}
	
	// Use this for initialization
	void Start () {
	 player = (Player)GameObject.FindObjectOfType(typeof(Player));
	}
	
	// FixedUpdate is called once per fixed framerate frame
	void FixedUpdate () {
	 if(player.isAlive){
		playerScore += player.PlayerSpeed*Time.fixedDeltaTime;
		aliveSteps++;
		int seconds = (int)(aliveSteps*Time.fixedDeltaTime);
		sHour = seconds/3600;
		sMin = seconds/60%60;
		sSec = seconds%60;
	 }
	}
}
