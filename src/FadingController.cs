using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Full-screen image that fades from black when a scene starts and fades to black before loading
/// the next scene.
/// </summary>
public class FadingController : MonoBehaviour {

    public string sceneName;                        //scene to be switched to during scene transition

    private bool fadeIn;
    private bool fadeOut;
    private float fadingSpeed;
    private Image fadingImage;

    private void Awake()
    {
        fadingImage = GetComponent<Image>();
        fadingSpeed = 0.2f;
    }
    // Use this for initialization
    void Start()
    {
        FadeIn();
    }

    // Update is called once per frame
    void Update()
    {
        DoFade();
    }

    public void DoFade()
    {
        //fade in animation
        if (fadeIn)
        {

            // Lerp closes 20% of the remaining gap each frame, so the speed depends on frame rate.
            // From alpha 1 it takes 14 frames to drop below 0.05 (0.8^14 ≈ 0.044).
            fadingImage.color = Color.Lerp(fadingImage.color, Color.clear, fadingSpeed);
        }

        //fade out animation
        if (fadeOut)
        {

            fadingImage.color = Color.Lerp(fadingImage.color, Color.black, fadingSpeed);
        }


        //stop fade-in animation
        if (fadingImage.color.a < 0.05 && fadeIn)
        {
            fadeIn = false;
            // Lerp never reaches its target exactly, hence the thresholds; deactivating stops
            // Update and so ends the fade.
            this.gameObject.SetActive(false);
        }

        //load next scene
        if(fadingImage.color.a > 0.99 && fadeOut)
        {
            // Cleared before loading so the load fires only once. Rising from alpha 0 past 0.99
            // takes 21 frames (0.8^21 ≈ 0.009).
            fadeOut = false;
            SceneManager.LoadScene(sceneName);
        }
    }

    //initiate fade in
    public void FadeIn()
    {

        fadeIn = true;
        gameObject.SetActive(true);
        fadingImage.color = Color.black;
    }

    //initiate fade out
    public void FadeOut(string name)
    {
        fadeOut = true;
        fadeIn = false;                 // a fade-in still running would hold the image short of black
        sceneName = name;
        // Activated so that Update runs and the fade takes place.
        gameObject.SetActive(true);
        fadingImage.color = Color.clear;
    }


}
