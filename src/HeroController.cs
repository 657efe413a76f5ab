using UnityEngine;

/// <summary>
/// The hero's contact rules: a point scores, a monster is beaten by a fist, spends the extra life
/// or ends the game, water ends the game, power-ups take effect and the portal completes the
/// level. Sits on the hero beside its mover.
/// </summary>
public class HeroController : MonoBehaviour {

    private GameController gameController;                  //gameplay controller instance

    void Awake()
    {
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.gameObject.GetComponent<PointController>() != null)               //tile point
        {
            gameController.UpdateScore(15);
            SoundController.soundController.sfxController.EatPixelSound();
        }
        else if (coll.gameObject.GetComponent<MonsterController>() != null)        //monster
        {
            // Looked up on each contact. GetComponentInChildren skips inactive objects, so the fist
            // holder is found only while it is active.
            PowerUp_Invincible_Controller fistHolder = GetComponentInChildren<PowerUp_Invincible_Controller>();

            if (fistHolder != null && fistHolder.fistCount > 0)                     //a fist beats the monster
            {
                coll.gameObject.GetComponent<MonsterController>().DestroyMonster();
                fistHolder.RemoveFist();
                SoundController.soundController.sfxController.EatMonsterSound();
            }
            else if (gameController.ExtraLifeBoost)                                 //the extra life is spent instead
            {
                gameController.ToggleExtraLifeBooster(false);
            }
            else
            {
                SoundController.soundController.sfxController.CollisionEnemySound();
                gameController.GameOver();
            }
        }
        else if (coll.gameObject.GetComponent<WaterController>() != null)          //fell into the water
        {
            SoundController.soundController.sfxController.FallSound();
            gameController.GameOver();
        }
        else if (coll.gameObject.GetComponent<PowerUp_Time_Controller>() != null)  //time power-up
        {
            gameController.SlowDownMonsters();
            SoundController.soundController.sfxController.PowerUpSound();
        }
        else if (coll.gameObject.GetComponent<PowerUp_Speed_Controller>() != null) //speed power-up
        {
            SoundController.soundController.sfxController.PowerUpSound();
        }
        else if (coll.gameObject.tag == "Portal")                                   //level exit
        {
            SoundController.soundController.sfxController.PortalSound();
            gameController.LevelCompleted();
        }
    }
}
