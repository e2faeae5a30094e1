/*
 * Collectible that plays a sound and a particle burst when removed, then either destroys itself or
 * hides for ten seconds and reappears. respawnOn holds the reappear time, with zero meaning
 * visible and collectible.
 */
using UnityEngine;

public class CollectPoint : MonoBehaviour {
	
	public bool hasTimeBonus = true;
	public bool onlyCollectOnce;
	public AudioClip[] clips;
	
	private GameController gameController;
	
	public AudioClip playThisClip;
	
	public ParticleEmitter particleEffect;
	
	private float respawnOn;
	private int randomPlay;
	
	private LevelController levelController;
	
	// Use this for initialization
	void Start () {
		gameController = GameController.GetInstance();
		levelController = LevelController.GetInstance();
	}
	
	void FixedUpdate () {
		if(respawnOn > 0 && respawnOn < Time.timeSinceLevelLoad){
			respawnOn = 0;
			transform.renderer.enabled = true;
		}
		// Pushes the reappear time forward while the level has not started, which pauses the
		// countdown.
		if(!levelController.levelStarted && !transform.renderer.enabled){
			respawnOn+=Time.deltaTime;
		}
	}
	
	public void Remove(){
		PlayCollectClip();
		
		if(!onlyCollectOnce){ //When respawnin
			respawnOn = Time.timeSinceLevelLoad + 10;
			transform.renderer.enabled = false;
			// A respawned point no longer gives the time bonus.
			hasTimeBonus = false;
		}else{ //Normal removing
			Destroy(gameObject);
		}
	}
	
	public bool isActive(){
		if(respawnOn==0){
			return true;
		}else{
			return false;
		}
	}
	
	public void PlayCollectClip() {
		ParticleMagic();
		
		if(playThisClip == null){
			// The int range excludes the upper bound, so indices run from 8 to 14 and clips needs
			// at least 15 entries.
			randomPlay = Random.Range(8,15);
			AudioSource.PlayClipAtPoint(clips[randomPlay], transform.position, gameController.GetSoundVolume());
		}else{
			AudioSource.PlayClipAtPoint(playThisClip, transform.position, gameController.GetSoundVolume());
		}
	}
	
	private void ParticleMagic(){
		ParticleEmitter pCollect;
		
		pCollect = Instantiate(particleEffect, transform.position, Quaternion.identity) as ParticleEmitter;
 
		pCollect.Emit();
		// The burst is cleaned up after two seconds.
		Destroy(pCollect.gameObject, 2);
	}
}
