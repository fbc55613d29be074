/*
 * Keeps one persistent audio player across scenes and plays the button or whistle clip on its
 * AudioSource.
 */
using UnityEngine;

    public class SoundController : MonoBehaviour
    {
        private static SoundController instance = null;
        public AudioClip buttons, WhistleClip;
        private void Awake()
        {
            // A later copy is destroyed at once and returns early, so the first instance and its
            // audio survive.
            if (instance)
            {
                DestroyImmediate(gameObject);
                return;
            }

           DontDestroyOnLoad(gameObject);
            instance = this;
        }
    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    void OnDestroy()
        {
            // Only the live instance clears the field, so a destroyed duplicate leaves it set.
            if (instance == this)
            {
                instance = null;
            }
        }
    public void ButtonSoundClip()
    {
        // Swapping the clip and calling Play cuts off any sound already playing.
        this.GetComponent<AudioSource>().clip = buttons;
        this.GetComponent<AudioSource>().Play();

    }
    public void Whistle()
    {
        this.GetComponent<AudioSource>().clip = WhistleClip;
        this.GetComponent<AudioSource>().Play();
       
    }

}
