/*
 * Plays sounds as this object's particle count rises or falls between frames. A drop plays the
 * death clip and a rise plays the birth clip, when those clips are set. Either one defers to
 * RandomSoundScript when it is present. Otherwise the clip array gives one random clip per run of
 * rising frames.
 */
using UnityEngine;

public class SoundParticleScript : MonoBehaviour {

	public AudioClip OnBirthSound;
	public AudioClip OnDeathSound;
	public AudioClip[] OnBirthSoundtab;

	private int _numberOfParticles;

	private bool isExploding;


	void Update () {
	
		if(OnBirthSound == null && OnDeathSound == null && OnBirthSoundtab.Length == 0){
			return;
		}

		int currentparticules = GetComponent<ParticleSystem>().particleCount;

		if(OnDeathSound != null && currentparticules < _numberOfParticles){

			if(GetComponent<RandomSoundScript>()){
				if(!GetComponent<AudioSource>().isPlaying)
					GetComponent<RandomSoundScript>().PlaySound();
			}
			else
				GetComponent<AudioSource>().PlayOneShot(OnDeathSound);
		}

		else if(OnBirthSound != null && currentparticules > _numberOfParticles){

			if(GetComponent<RandomSoundScript>()){
				if(!GetComponent<AudioSource>().isPlaying)
					GetComponent<RandomSoundScript>().PlaySound();
			}
			else
				GetComponent<AudioSource>().PlayOneShot(OnBirthSound);
		}
		else if(OnBirthSoundtab.Length > 0){
			if(currentparticules > _numberOfParticles){
				// The flag limits the array to one clip per run of rising frames. The first frame
				// without a rise clears it.
				if(!isExploding){
					isExploding = true;
					GetComponent<AudioSource>().PlayOneShot(OnBirthSoundtab[Random.Range(0,OnBirthSoundtab.Length)]);
					
				}
			}
			else
				isExploding = false;
		}

		// Stores this frame's count so the next Update can compare against it.
		_numberOfParticles = currentparticules;
	}
}
