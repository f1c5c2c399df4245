using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Prop_TimedLife : MonoBehaviour
{
    public float TimeUntilDestroyed;

    // Start is called before the first frame update
    void Start()
    {
        // Started by name, so renaming LifeTimer breaks it without a compile error.
        StartCoroutine("LifeTimer");
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator LifeTimer()
    {
        // A value of zero or less waits about one frame before destroying.
        yield return new WaitForSeconds(TimeUntilDestroyed);
        Destroy(this.gameObject);
    }
}
