/*
 * Shows a number of fist objects for the invincibility power-up, doubled under the game's power-up
 * boost, and removes them one at a time.
 */
using UnityEngine;

public class PowerUp_Invincible_Controller : MonoBehaviour {

    private Transform[] fists;
    private GameController gameController;

    public int fistCount = 2;
	// Use this for initialization
	void Awake () {
        // Index 0 is this object's own transform, so fists start at 1; children inactive at Awake
        // are not found.
        fists = GetComponentsInChildren<Transform>();
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void Start()
    {
        if (gameController.PowerUpBoost)
            fistCount = fistCount * 2;

        for (int i = 1; i < fists.Length; i++)
        {
            fists[i].gameObject.SetActive(false);
        }

        for (int i = 1; i <= fistCount; i++)
        {
            fists[i].gameObject.SetActive(true);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}

    public void RemoveFist()
    {
        // Destroys the highest shown fist; with four shown, fists[4] goes and three remain.
        Destroy(fists[fistCount].gameObject);
        fistCount--;
    }
    
    void PowerUpBoost()
    {
        fistCount = fistCount * 2;
    }

}
