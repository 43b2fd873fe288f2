using UnityEngine;
using System.Collections;

public class ShuffleFXAmbScript : MonoBehaviour {

    public AudioClip[] sounds;      // Sons d'ambiance du personnage
    public float delayMin = 2f;     // Attente minimale entre deux sons
    public float delayMax = 5f;     // Attente maximale entre deux sons
    public bool isPlaying;

    // Joue les sons d'ambiance au hasard tant que le script est actif
    public IEnumerator LaunchSounds() {
        isPlaying = true;
        AudioSource source = GetComponent<AudioSource>();
        while (isPlaying && enabled) {
            if (source && sounds.Length > 0) {
                source.PlayOneShot(sounds[Random.Range(0, sounds.Length)]);
            }
            yield return new WaitForSeconds(Random.Range(delayMin, delayMax));
        }
        isPlaying = false;
    }

    public void StopSounds() {
        isPlaying = false;
        AudioSource source = GetComponent<AudioSource>();
        if (source) {
            source.Stop();
        }
    }
}
