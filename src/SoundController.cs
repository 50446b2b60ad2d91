using UnityEngine;

public class SoundController : MonoBehaviour
{
    AudioSource audio;
    // Use this for initialization
    void Start()
    {
        audio = GetComponent<AudioSource>();
        audio.Play();

    }

    // Update is called once per frame
    void Update()
    {
        // IsSound is checked every frame, so toggling it takes effect immediately.
        if (AppController.IsSound)
        {
            if (!audio.isPlaying)
            {
                audio.Play();
            }

        }
        else
        {
            audio.Stop();
        }
    }
}
