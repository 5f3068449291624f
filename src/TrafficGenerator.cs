using UnityEngine;

/// <summary>
/// Keeps at most one batch of opponent cars on the road. A lane is filled again only after the last
/// batch has been passed and removed.
/// </summary>
[AddComponentMenu("TrafficRacer/Car and Enemy Generator")]
public class TrafficGenerator : MonoBehaviour {
	//gameManager Script
	GameManager gameManager;
	//player Script
	Player player;
	//set random distance between two opponent
	public float respawnDistance;
	//distance between player and opponent taht is controled before spawning
	public float playerDistance;
	//Array of cars
	public Transform[] carMesh;
	//random chance variable
	int chance;
	//which cars spawn
	int whatcars;
	//is opponent cars active in the game
	public bool carActive;
	//attach new car game object to Transform
	Transform carAdd;
	//count the number of spawned cars
	int carCount;
	//random count for spawning cars
	int countRandom;
	
	//variables for checking for last spawned car
	float tempLastcar;
	int lastSlot;
	float tempPosZ;
	
	//function spawning opponent cars randomly
	void generatecars(){
		//generate random number 
		chance = Random.Range (0, 5);
		
		//random count for spawning cars
		countRandom = 1;
		
		//which cars spawn
		if (carMesh.Length != 0) {
			whatcars = Random.Range (0, carMesh.Length); 
		}
		
		// Nothing spawns while a batch is active. Only checkForLastcar clears this flag.
		if (carActive==false) {
		//generate cars in random slots if that slot is empty
		 switch (chance) {
			case 1: 
				if(gameManager.SlotMesh1==null){
				gameManager.SlotMesh1 = carMesh [whatcars];
				gameManager.SlotMesh1.GetComponent<Types>().carSlot = 1;
				addcars (1, countRandom);
				lastSlot = 1;
				}
				else {
					// The lane is taken, so a new lane and a new car are drawn within the same
					// step.
					generatecars();
				}	
				break;
				
			case 2:
				if(gameManager.SlotMesh2==null){
				gameManager.SlotMesh2 = carMesh [whatcars];
				gameManager.SlotMesh2.GetComponent<Types>().carSlot = 2;	
				addcars (2, countRandom);
				lastSlot = 2;
				}
				else {
					generatecars();
				}	
				break;
			
			case 3: 
				if(gameManager.SlotMesh3==null){
				gameManager.SlotMesh3 = carMesh [whatcars];
				gameManager.SlotMesh3.GetComponent<Types>().carSlot = 3;
				
				addcars (3, countRandom);
				lastSlot = 3;
				}
				else {
					generatecars();
				}	
				break;
				
			case 4: 
				if(gameManager.SlotMesh4==null){
				gameManager.SlotMesh4 = carMesh [whatcars];
				gameManager.SlotMesh4.GetComponent<Types>().carSlot = 4;
				
				addcars (4, countRandom);
				lastSlot = 4;
				}
				else {
					generatecars();
				}
		 		break;
			}
		}
	}
	
	//adding new opponent car to game and renaming it by count
	void addcars(int slot, int count){
		
		//ypos 
		float tempYpos = gameManager.SlotPosition1.position.y-0.12f;
		switch (slot) {
			case 1: 	
					tempPosZ = 0.0f;
					// Cars in one batch sit 1 unit apart along z. With countRandom at 1, only one
					// is made. A player at z 100 with respawnDistance 50 puts it at z 150.
					for(int i=0;i<countRandom;i++){
						carCount++;
						carAdd = (Transform)Instantiate (gameManager.SlotMesh1,new Vector3 (gameManager.SlotPosition1.position.x,tempYpos, player.transform.position.z + respawnDistance+tempPosZ), gameManager.SlotMesh1.rotation);
						carAdd.name = "car" + carCount.ToString();
						tempPosZ++;
					}
					tempPosZ = 0.0f;
					// Names are unique by count, so this finds the car just made. Its z marks
					// where the batch ends.
					tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
					carActive = true;
			break;
			
			case 2:
				tempPosZ = 0.0f;
					for(int i=0;i<countRandom;i++){
						carCount++;
						carAdd = (Transform)Instantiate (gameManager.SlotMesh2, new Vector3 (gameManager.SlotPosition2.position.x, tempYpos,player.transform.position.z + respawnDistance+tempPosZ), gameManager.SlotMesh2.rotation);
						carAdd.name = "car" + carCount.ToString();
						tempPosZ++;
					}
					tempPosZ = 0.0f;
					tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
					carActive = true;
			break;
			
			case 3:
				tempPosZ = 0.0f;
				for(int i=0;i<countRandom;i++){
						carCount++;
						carAdd = (Transform)Instantiate (gameManager.SlotMesh3,new Vector3 (gameManager.SlotPosition3.position.x, tempYpos,player.transform.position.z + respawnDistance+tempPosZ), gameManager.SlotMesh3.rotation);
						carAdd.name = "car" + carCount.ToString();
						tempPosZ++;
					}
					tempPosZ = 0.0f;
					tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
					carActive = true;
			break;
			
			case 4:
					tempPosZ = 0.0f;
					for(int i=0;i<countRandom;i++){
						carCount++;
						carAdd = (Transform)Instantiate (gameManager.SlotMesh4, new Vector3 (gameManager.SlotPosition4.position.x,tempYpos, player.transform.position.z + respawnDistance+tempPosZ), gameManager.SlotMesh4.rotation);
						carAdd.name = "car" + carCount.ToString();
						tempPosZ++;
					}
					tempPosZ = 0.0f;
					tempLastcar = GameObject.Find("car" + carCount.ToString()).transform.position.z;
					carActive = true;
			break;
			}	
	}
	
	void checkForLastcar(){
		// With the car at z 150 and playerDistance 10, clearing starts once the player passes z
		// 160.
		if (player.transform.position.z > tempLastcar + playerDistance){
			 carActive = false; 
			
			//destroy last spawned car
			for(int i=0; i<=carCount;i++){
			  if(GameObject.Find("car" + i.ToString())!=null){
			  Destroy(GameObject.Find("car" + i.ToString()));
			  }
  			}
			
			// Only the lane of the newest batch is freed.
			if(lastSlot==1){
		 	//update slot mesh
		 	gameManager.SlotMesh1 = null;
			}
			
			if(lastSlot==2){
		 	//update slot mesh
		 	gameManager.SlotMesh2 = null;
			}
			
			if(lastSlot==3){
		 	//update slot mesh
		 	gameManager.SlotMesh3 = null;
			}
			
			if(lastSlot==4){
		 	//update slot mesh
		 	gameManager.SlotMesh4 = null;
			}
			
		}
	}	
	
	// Use this for initialization
	void Start () {
	 gameManager = (GameManager)GameObject.FindObjectOfType(typeof(GameManager));
	 player = (Player)GameObject.FindObjectOfType(typeof(Player));
	}
	
		
	// FixedUpdate is called once per fixed framerate frame
	void FixedUpdate () {
	 // Spawning runs before the check, so a lane freed here is refilled on the next step.
	 generatecars();
	 checkForLastcar();
	}
}
