using UnityEngine;

public class RandomSoundScript : MonoBehaviour {

    public AudioClip[] sounds;      // Sons joués au hasard

    // Joue un des sons au hasard sur l'AudioSource de l'objet
    public void PlaySound() {
        AudioSource source = GetComponent<AudioSource>();
        if (source && sounds.Length > 0) {
            source.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
        }
    }
}
