using UnityEngine;

// plays the music and the buttons' sounds through the AudioSource on its own object
public class SoundController : MonoBehaviour {
    public AudioClip menusBGClip, buttonsClip, buttonBulletClip;

    // switch the background music to the menus' clip
    public void changeBGClipforMenus()
    {
        GetComponent<AudioSource>().clip = menusBGClip;
        GetComponent<AudioSource>().Play();
    }
    public void playButtonsSound()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonsClip);
    }
    public void playButtonBulletSound()
    {
        GetComponent<AudioSource>().PlayOneShot(buttonBulletClip);
    }
}
