using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a HeroController reference that is set in the inspector.
/// </summary>
public class WaterController : MonoBehaviour {

	public HeroController hero;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
