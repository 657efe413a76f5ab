/*
 * Controls a monster's look and death. Start passes monsterColor to the animator and tints the
 * pixel particle system to match, and MonsterPathFollower calls ChangeDirection to switch the
 * walking animation. DestroyMonster marks the monster dead, turns off its collider, hides it and
 * plays the particles. Update keeps the particles at the monster's position and, while dead,
 * destroys monsterParent once they have stopped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterController : MonoBehaviour
{
    public enum direction
    {
        Up, Right, Down, Left
    }
    public enum animDirection
    {
        Vertical, Horizontal
    }

    public characterColor monsterColor;

    public GameObject monsterParent;

    public ParticleSystem pixelParticleSys;

    private bool isDead;

    Animator monsterAnim;

    // Use this for initialization
    void Awake()
    {
        monsterAnim = GetComponent<Animator>();
    }

    void Start()
    {
        // The animator receives the enum's numeric value, so its Color parameter must follow the
        // same order as characterColor.
        monsterAnim.SetInteger("Color", (int)monsterColor);
        SetPixelColor();

    }
    // Update is called once per frame
    void Update()
    {

        pixelParticleSys.transform.position = this.transform.position;

        if (isDead)
        {
            if (pixelParticleSys.isStopped)
            {
                Destroy(monsterParent);
            }
        }

    }

    void SetPixelColor()
    {
        switch (monsterColor)
        {
            case characterColor.Yellow:
                pixelParticleSys.startColor = Color.yellow;
                break;
            case characterColor.Red:
                pixelParticleSys.startColor = Color.red;
                break;

            case characterColor.Green:
                pixelParticleSys.startColor = Color.green;
                break;

            case characterColor.Blue:
                pixelParticleSys.startColor = Color.blue;
                break;

            // Any other colour logs a line and keeps the particle system's existing start colour.
            default:
                print("Default Case");
                break;
        }
    }


    public void ChangeDirection(string x)
    {
        // Any text other than Vertical, including null, selects Horizontal (value 1; Vertical is
        // 0).
        if (x == "Vertical")
        {
            monsterAnim.SetInteger("Direction", (int)animDirection.Vertical);
        }
        else
        {
            monsterAnim.SetInteger("Direction", (int)animDirection.Horizontal);
        }

    }

    public void DestroyMonster()
    {
        isDead = true;
        GetComponent<BoxCollider>().enabled = false;
        this.gameObject.SetActive(false);
        pixelParticleSys.Play();
    }

    /// <summary>
    /// A timed variant: the parent is destroyed two seconds after the particles start, without
    /// waiting for them to stop.
    /// </summary>
    IEnumerator DestroyMonster_Coroutine()
    {
        GetComponent<BoxCollider>().enabled = false;
        pixelParticleSys.Play();
        yield return new WaitForSeconds(2f);
        Destroy(monsterParent);
    }

    public bool IsDead
    {
        get
        {
            return isDead;
        }
    }

    public void SetIsDead(bool x)
    {
        isDead = x;
    }

}
