// A plain stand-in for the text label of the NGUI kit: it holds the text that it shows.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
}
