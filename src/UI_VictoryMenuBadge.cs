using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Controls an instance of a badge in the victory menu...
/// </summary>
public class UI_VictoryMenuBadge : MonoBehaviour
{
    public delegate void BadgeFinishedAnimatingDelegate ();
    private BadgeFinishedAnimatingDelegate callback;

    // Array, in clockwise order, of the glow start positions.
    public GameObject[] glowStartPositions = new GameObject[0];

    // The actual badge icon that will be hidden by default but will be shown when the player
    // earns the badge.
    Image badgeIcon;
    // The red X that represents failure, and thusly not having earned this badge.
    Image redX;
    // The description text that summarizing what the badge is about.
    Text descriptionText;

    // Whether or not to spawn in all of the glow objects
    // and animate them to their respective positions going 
    // clockwise.
    bool initiateGlowFlyIns = false;

    // Whether or not to spawn in the red X and animate
    // it in all flashy.
    bool initiateRedXFlyIn = false;

    // Whether or not to stop face the glowing objects to
    // make sure that they are always facing
    // the XY plane.
    bool finishedAnim = false;

    // The sounds when animation starts and when it finishes,
    // for success.
    public AudioClip flyInSound;
    public AudioClip successFinishSound;

    // Sound once it finishes, for failure.
    public AudioClip failureSound;

    bool done = false;

    List<GameObject> glowObjects = new List<GameObject>();
    float animDuration = 1.1f;

	/// Use this for initialization
	void Start ()
    {
        badgeIcon = GetComponent<Image>();
        // The second Image found is taken as the red X, so this expects the badge's own Image
        // first and exactly one more Image child under it before any others.
        redX = GetComponentsInChildren<Image>()[1];
        redX.enabled = false;

        descriptionText = GetComponentInChildren<Text>();

        // Reset runs here so the ring glows are built and the icon starts dimmed before any
        // Activate call; Activate before Start would find no glow objects.
        Reset();
    }
	
	/// Update is called once per frame
	void Update ()
    {
        if (initiateGlowFlyIns)
        {
            GlowFlyIns();
        }
        else if (initiateRedXFlyIn)
        {
            RedXFlyIn();
        }
	}
    
    /// LateUpdate is called at the end of every frame after all Updates: http://docs.unity3d.com/ScriptReference/MonoBehaviour.LateUpdate.html
    void LateUpdate ()
    {
        if (finishedAnim)
        {
            // Make sure that every single child is "attached" to this so that it always
            // faces the XY plane and is always cute.
            for (int i = 0; i < glowObjects.Count; ++i)
            {
                // Parenting is repeated every frame once done, so any glow later moved out of the
                // hierarchy is put back under the badge.
                glowObjects[i].transform.parent = transform;
            }
        }
    }

    public void Deactivate ()
    {
        // Dims an unearned icon to 20 percent alpha; the success path later sets it back to full.
        badgeIcon.color = new Color (1f, 1f, 1f, 0.2f);
    }

    public void Activate (bool badgeSuccess, BadgeFinishedAnimatingDelegate callback)
    {
        this.callback = callback;

        // If they won badgeSuccess, make that puppy shine.
        if (badgeSuccess)
        {
            if (Game_Utils.GetSoundEffectAudioSource () && flyInSound)
            {
                Game_Utils.GetSoundEffectAudioSource ().PlayOneShot (flyInSound);
            }

            initiateGlowFlyIns = true;
            foreach (GameObject glowObj in glowObjects)
            {
                glowObj.SetActive(true);
            }
        }
        // If lost badgeSuccess, ground their puppy and shame him.
        else
        {
            initiateRedXFlyIn = true;
            redX.enabled = true;
        }
    }

    private void GlowFlyIns ()
    { 
        descriptionText.enabled = true;

        if (animDuration > 0f)
        {
            animDuration -= Time.deltaTime;
            // Maps the remaining time from the 0.75 to 0 range that Reset sets onto 0 to 1.
            float animPercentage = Game_Extensions.MapToRange (animDuration, 0.75f, 0f, 0f, 1f);
            for (int i = 0; i < glowObjects.Count; ++i)
            {
                float xyAnim = Game_EasingFuncs.Cubic.In (animPercentage);

                // Glow objects and start positions share an index, so glowStartPositions must not
                // shrink after Reset has built the list.
                glowObjects [i].transform.position = Vector2.Lerp (glowStartPositions [i].transform.position, transform.position, xyAnim);

                // Transition text.
                descriptionText.color = Color.Lerp (new Color (1f, 1f, 1f, 0f), new Color (1f, 1f, 1f, 1f), xyAnim);
            }
        }
        else
        {
            if (Game_Utils.GetSoundEffectAudioSource () && successFinishSound)
            {
                Game_Utils.GetSoundEffectAudioSource ().PlayOneShot (successFinishSound);
            }

            badgeIcon.color = new Color(1f, 1f, 1f, 1f);
            initiateGlowFlyIns = false;
            finishedAnim = true;
            // The callback is called once, because the flag above stops this branch running again;
            // a null callback here would throw.
            callback();
        }

        
    }

    private void RedXFlyIn ()
    {
        descriptionText.enabled = true;

        if (animDuration > 0f)
        {
            animDuration -= Time.deltaTime;
            // With a 0.75 timer this runs from 0 to 1; after 0.3 seconds the timer is 0.45 and
            // progress is 0.4 before easing.
            float animPercentage = Game_Extensions.MapToRange (animDuration, 0.75f, 0f, 0f, 1f);
            animPercentage = Game_EasingFuncs.Cubic.In (animPercentage);
            // Scale from 2.5, 2.5 down to 1, 1.
            redX.transform.localScale = Vector3.Lerp (new Vector3 (2.5f, 2.5f, 1), new Vector3 (1, 1, 1), animPercentage);
            // Also transition transparency from 0 to 0.6
            redX.color = Color.Lerp (new Color (1f, 1f, 1f, 0), new Color (1f, 1f, 1f, 0.6f), animPercentage);

            // Transition text to full transparency.
            descriptionText.color = Color.Lerp (new Color (1f, 1f, 1f, 0f), new Color (1f, 1f, 1f, 1f), animPercentage);
        }
        else
        {
            if (Game_Utils.GetSoundEffectAudioSource () && failureSound)
            {
                Game_Utils.GetSoundEffectAudioSource ().PlayOneShot (failureSound);
            }

            initiateRedXFlyIn = false;
            finishedAnim = true;

            // Like the success path, a missing callback throws, so Activate must be given one.
            callback ();
        }
    }

    /// 
    /// Return the victory badges back to default settings and destroy all of the existing
    /// glow objects...
    /// 
    public void Reset ()
    {
        initiateGlowFlyIns = false;
        initiateRedXFlyIn = false;
        finishedAnim = false;
        // Both animations count this timer down from 0.75, so a badge animates only once until
        // Reset runs again.
        animDuration = 0.75f;

        // Remove and Destroy each glow so none stay in the scene when Reset runs again.
        while (glowObjects.Count > 0)
        {
            GameObject obj = glowObjects[0];
            glowObjects.Remove (obj);
            Destroy (obj);
        }

        glowObjects.Clear ();

        for (int i = 0; i < glowStartPositions.Length; ++i)
        {
            // Needs a prefab named "Ring Glow" in a Resources folder; without it the cast gets
            // null and the next line throws.
            GameObject ringGlow = (GameObject)Instantiate (Resources.Load("Ring Glow"));
            ringGlow.transform.position = glowStartPositions [i].transform.position;
            ringGlow.SetActive (false);
            glowObjects.Add (ringGlow);
        }

        redX.color = new Color (1f, 1f, 1f, 0f);
        redX.enabled = false;

        descriptionText.enabled = false;
        descriptionText.color = new Color (1f, 1f, 1f, 0f);

        Deactivate ();
    }
}
