/*
 * Central sound hub reached through the static instance. Other code calls PlaySound with a
 * SoundType to fire a one-shot clip at the effects volume, while Update drives the looping music
 * and movement sources every frame. Volumes saved in PlayerPrefs are pushed into the two sliders
 * in Awake. After that, Update copies the slider values back each frame, so the sliders are the
 * live source of both volumes.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	
	public static AudioManager instance;

	public AudioClip normalShipShoot;
	public AudioClip mineShipShoot;
	public AudioClip sniperShipShoot;
	public AudioClip teleportShipShoot;
	public AudioClip shipHit;
	public AudioClip shipHit2;
	public AudioClip explosionDeath;
	public AudioClip explosionDeath2;
	public AudioClip powerUpPlus;
	public AudioClip powerUpMinus;
	public AudioClip powerUpShield;

	public float effectsVolume;
	public float musicVolume;

	public UISlider effectsSlider;
	public UISlider musicSlider;

	public AudioSource music;
	public AudioSource movement;

	public bool playerIsMoving;

	/// <summary>
	/// Never changed from the origin, so every one-shot clip plays at world position zero.
	/// </summary>
	private Vector3 soundPosition = new Vector3();
	public enum SoundType {hit, explosion, suicide, normalShipShoot, mineShipShoot, teleportShipShoot, sniperShipShoot, powerUpPlus, powerUpMinus, powerUpShield, BigProjectile};

	private void Awake(){
		instance = this;

		if(PlayerPrefs.HasKey("musicVolume")){
			musicVolume = PlayerPrefs.GetFloat("musicVolume");
			musicSlider.value = musicVolume;
		}

		if(PlayerPrefs.HasKey("soundsVolume")){
			effectsVolume = PlayerPrefs.GetFloat("soundsVolume");
			effectsSlider.value = effectsVolume;
		}
	}

	void Start(){
		music.Play();
	}

	public void PlaySound(SoundType soundType){
		switch (soundType) {
		case SoundType.explosion:
			// Integer Random.Range(1,10) gives 1 to 9. The four even values 2, 4, 6 and 8 pick the
			// first clip, so it plays 4 times in 9.
			if(Random.Range(1,10) % 2 == 0){
				AudioSource.PlayClipAtPoint(explosionDeath, soundPosition, effectsVolume);
			}
			else{
				AudioSource.PlayClipAtPoint(explosionDeath2, soundPosition, effectsVolume);
			}
			break;
		case SoundType.hit:
			if(Random.Range(1,10) % 2 == 0){
				AudioSource.PlayClipAtPoint(shipHit, soundPosition, effectsVolume);
			}
			else{
				AudioSource.PlayClipAtPoint(shipHit2, soundPosition, effectsVolume);
			}
			break;
		case SoundType.mineShipShoot:
			AudioSource.PlayClipAtPoint(mineShipShoot, soundPosition, effectsVolume);
			break;
		case SoundType.normalShipShoot:
			AudioSource.PlayClipAtPoint(normalShipShoot, soundPosition, effectsVolume);
			break;
		case SoundType.teleportShipShoot:
			AudioSource.PlayClipAtPoint(teleportShipShoot, soundPosition, effectsVolume);
			break;
		case SoundType.sniperShipShoot:
			AudioSource.PlayClipAtPoint(sniperShipShoot, soundPosition, effectsVolume);
			break;
		case SoundType.powerUpPlus:
			AudioSource.PlayClipAtPoint(powerUpPlus, soundPosition, effectsVolume);
			break;
		case SoundType.powerUpMinus:
			AudioSource.PlayClipAtPoint(powerUpMinus, soundPosition, effectsVolume);
			break;
		case SoundType.powerUpShield:
			AudioSource.PlayClipAtPoint(powerUpShield, soundPosition, effectsVolume);
			break;
		default:
			break;
		}
	}

	void Update(){
		// Because the sliders are read every frame, a value written straight into effectsVolume or
		// musicVolume elsewhere is overwritten on the next Update.
		effectsVolume = effectsSlider.value;
		musicVolume = musicSlider.value;
		music.volume = musicVolume;
		// Nothing here sets playerIsMoving; enabling or disabling this source is what starts or
		// silences the movement sound.
		movement.enabled = playerIsMoving;
	}
}
