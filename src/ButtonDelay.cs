/*
 * Reveals the given elements one at a time: after a one-second pause it activates each in array
 * order, waiting delayTime seconds after every one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ButtonDelay : MonoBehaviour {
    public float delayTime;
    public GameObject[] elements;
    private int speed = 6;

	// Use this for initialization
	void Start () {
        StartCoroutine(Delay_Coroutine());
	}

    // Update is called once per frame
    void Update() {
    }

    IEnumerator Delay_Coroutine()
    {
        yield return new WaitForSeconds(1);

        foreach (GameObject elem in elements) {
            elem.SetActive(true);

            yield return new WaitForSeconds(delayTime);
        }
    }
}
