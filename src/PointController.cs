/*
 * Shows a collectable point in its colour and plays its break animation when the hero touches it.
 */
using UnityEngine;

public class PointController : MonoBehaviour
{
    public characterColor pointColor;

    Animator pointAnim;

    // Use this for initialization
    void Awake()
    {
        pointAnim = GetComponent<Animator>();
        pointAnim.SetInteger("Color", (int)pointColor);
    }
    void OnEnable()
    {
        // Repeated here so the colour is applied again each time the object is re-enabled.
        pointAnim = GetComponent<Animator>();
        pointAnim.SetInteger("Color", (int)pointColor);
    }

    void OnTriggerEnter(Collider coll)
    {

        if (coll.gameObject.tag == "Hero")
        {
            Debug.Log("Point");
            pointAnim.SetTrigger("Break");

        }
    }

    void DestroyPoint()
    {
        Destroy(this.gameObject);
    }
}
