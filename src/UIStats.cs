/*
 * Each frame writes the distance, the elapsed time or the speed from the game manager and player
 * into this object's UILabel; if several flags are set, each overwrites the last, so speed shows.
 */
using UnityEngine;

public class UIStats : MonoBehaviour {
	//distance
 public bool isDistance;
 
 //timer
 public bool isTimer;
 
 //speed
 public bool isSpeed;
 
   
	GameManager playergameManager;
	Player player;
	
	// Use this for initialization
	void Start () {
	 playergameManager = GameObject.Find("StartPiece").GetComponent<GameManager>();
	 player = GameObject.Find("Player").GetComponent<Player>();
	}
	
	// Update is called once per frame
	void Update () {
	 
	   //distance 
	   if(isDistance){
		 UILabel uMeter = gameObject.GetComponent<UILabel>();
		 float pScore = playergameManager.playerScore;
		 // The format keeps three decimals, so a score of 12.5 shows as "12.500 M".
		 uMeter.text = pScore.ToString("0.000")+" M" ;
  		}
	
	    //timer
		if(isTimer){		
		 UILabel uMeter = gameObject.GetComponent<UILabel>();
		 uMeter.text = playergameManager.sHour.ToString()+":"+playergameManager.sMin.ToString()+":"+playergameManager.sSec.ToString();
	  }
	  
	  
	  if(isSpeed){		
		 UILabel uMeter = gameObject.GetComponent<UILabel>();
		 // Speed times ratio is rounded to the nearest whole number, e.g. 20.2 × 3.6 = 72.72 shows
		 // "73 Kmh".
		 uMeter.text = Mathf.RoundToInt(player.PlayerSpeed*playergameManager.playerSpeedRatio).ToString()+" Kmh";
	  }
	}
}
