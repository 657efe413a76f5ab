using UnityEngine;

public class DisableObjectScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    //deactivate the current object
    public void DisableObject()
    {
        // An inactive object gets no Update, so it must be reactivated from elsewhere.
        gameObject.SetActive(false);
    }
}
