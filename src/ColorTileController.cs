using UnityEngine;

/// <summary>
/// Data holder only: gives a tile its colour, set in the inspector.
/// </summary>
public class ColorTileController : MonoBehaviour {

    public characterColor tileColor;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
