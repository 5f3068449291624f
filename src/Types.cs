//this is enemy/opponent script 
//attach to any gameobject that has trigger colider

using UnityEngine;

/// <summary>
/// Trigger behaviour by kind: coins add score, play a sound and vanish, while cars play a sound and
/// stop the player. Gas and PowerUps get no handling here.
/// </summary>
[AddComponentMenu("TrafficRacer/Type Manager")]
public class Types : MonoBehaviour {
	
	public enum TypeEntity{Coins,Gas,Cars,PowerUps}
	public TypeEntity EntityType;
	//can car body randomly change color
	public bool canCarRandomChangeColor;
	
	public Material carMaterial;
	Player player;
	GameManager gameManager;
	public int catchScore=0;
	//which cars on witch slot
	public int carSlot;
	
	//sound propery 
	public AudioClip sound;	
	
	//for rotate object that dosen't spin
	int rotateValue;
	//angles the object starts with; the spin and the turn are added to them
	Vector3 startAngles;
	
	// Use this for initialization
	void Start () {
	player = (Player)GameObject.FindObjectOfType(typeof(Player));
	gameManager = (GameManager)GameObject.FindObjectOfType(typeof(GameManager));
	startAngles = transform.rotation.eulerAngles;
	
	//cars color
	  if(canCarRandomChangeColor)
	  {
	   if (carMaterial != null) {
			// Red and blue fall in 0 to 0.9, green in 0.1 to 0.9, and the colour is opaque. The
			// material itself is changed, so everything sharing it takes the colour.
			carMaterial.color = new Color(Random.Range (0.0f, 0.9f), Random.Range (0.1f, 0.9f), Random.Range (0.0f, 0.9f), 1.0f);
			
		}
	  }
	}

	void OnTriggerEnter(Collider c) {
	    
		// The player is recognised by name, so any collider with the same name also triggers this.
		if (EntityType == TypeEntity.Coins && c.name == player.transform.name) {
			
				gameManager.addScore(catchScore);
				if(sound!=null){
					if(player.GetComponent<AudioSource>()==null)
					{
						// The sound plays on the player's source because this coin is destroyed
						// right after.
						player.gameObject.AddComponent<AudioSource>();
					}
			    player.GetComponent<AudioSource>().PlayOneShot(sound);
				}
				Destroy(gameObject);
		}
		
		if (EntityType == TypeEntity.Cars && c.name == player.transform.name) {
			
			gameManager.addScore(0);
			if(sound!=null){
					if(player.GetComponent<AudioSource>()==null)
					{
						player.gameObject.AddComponent<AudioSource>();
					}
				  player.GetComponent<AudioSource>().PlayOneShot(sound);
				}
				// addScore(0) adds nothing. The run ends through this flag.
				player.isAlive = false;
		}
		
	}
	
	void Rotator(){
	rotateValue++;
		// Wraps the step count at 360.
		if(rotateValue==360){
			rotateValue = 0;	
		}	
		transform.rotation = Quaternion.Euler(startAngles.x, startAngles.y + rotateValue, startAngles.z);
	}
	
	void CarRotate(){
		switch(carSlot){
		 // Lanes 3 and 4 turn the car 180 degrees.
		 case 3: transform.rotation = Quaternion.Euler(startAngles.x, startAngles.y-180, startAngles.z); break;
		 case 4: transform.rotation = Quaternion.Euler(startAngles.x, startAngles.y-180, startAngles.z); break;
		} 
	}	
	
	public void FixedUpdate () {
		
		if (EntityType == TypeEntity.Coins ) {
				Rotator();
		}
		if (EntityType == TypeEntity.Cars ) {
				CarRotate();
		}
	}
}
