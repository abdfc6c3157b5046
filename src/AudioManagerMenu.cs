using UnityEngine;

/// <summary>
/// The menu and match sounds.
/// </summary>
public class AudioManagerMenu : MonoBehaviour
{
    public AudioSource startSound;
    public AudioSource buyCarSound;
    public AudioSource upgradeSound;
    public AudioSource tapSound;

    public void PlayTapSound()
    {
        tapSound.Play();
    }
}
