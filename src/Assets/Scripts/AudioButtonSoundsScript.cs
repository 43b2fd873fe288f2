using UnityEngine;

public class AudioButtonSoundsScript : MonoBehaviour {

    public enum ButtonSounds {
        OK,
        NOPE
    };

    public ButtonSounds soundSelection;
    public AudioClip okSound;       // Station accessible
    public AudioClip nopeSound;     // Station refusée

    // Joue le son qui correspond à la sélection
    public void SetButtonSound() {
        AudioSource source = GetComponent<AudioSource>();
        if (source) {
            source.PlayOneShot(soundSelection == ButtonSounds.OK ? okSound : nopeSound);
        }
    }
}
