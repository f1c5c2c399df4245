using UnityEngine;

public class Prop_PlayAudioOnCollision : MonoBehaviour
{
    public AudioClip pickUpSound;
    public GameObject particlesToSpawn;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D hit)
    {
        // Plays only when a sound-effect source exists and a clip is set.
        if (Game_Utils.GetSoundEffectAudioSource() && pickUpSound)
        {
            Game_Utils.GetSoundEffectAudioSource().PlayOneShot(pickUpSound);
        }

        if (particlesToSpawn != null)
        {
            // Uses the first contact as the spawn point and keeps the prefab's own rotation.
            Instantiate(particlesToSpawn, hit.contacts[0].point, particlesToSpawn.transform.rotation);
        }
    }
}
