/*
 * Fades the sprite in over fadeTime seconds, holds it fully opaque while the same time counts back
 * down, and then loads nextScene. currentFade starts at 0 as the default value of its field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_SplashScreen : MonoBehaviour
{
    public string nextScene;
    public float fadeTime = 1.0f;
    float currentFade;
    bool fadingIn = true;
    SpriteRenderer spr;
    // Start is called before the first frame update
    void Start()
    {
        spr = GetComponent<SpriteRenderer>();
        spr.color = new Color(1, 1, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
        if (fadingIn)
        {
            if (currentFade < fadeTime)
            {
                currentFade += Time.deltaTime;
                float alpha = Game_Extensions.MapToRange(currentFade, 0, fadeTime, 0f, 1.0f);
                spr.color = new Color(1, 1, 1, alpha);
            }
            else
            {
                fadingIn = false;
                spr.color = new Color(1f, 1f, 1f, 1f);
            }
        }
        // This is a separate if rather than an else, so the frame that ends the fade-in also
        // starts the countdown.
        if (!fadingIn)
        {
            if (currentFade > 0)
            {
                currentFade = currentFade - Time.deltaTime;
            }
            else
            {
                SceneManager.LoadScene(nextScene);
            }
        }
    }
}
