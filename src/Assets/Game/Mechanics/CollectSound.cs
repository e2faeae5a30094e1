/*
 * A collectible that, on waking, picks a random sound clip and one of six colours, then applies
 * that colour's material and keeps the matching particle prefab. Remove spawns a short particle
 * burst, plays the chosen clip and destroys the object. Update shows the renderer again once level
 * time passes respawnOn, and isActive reports whether respawnOn is zero.
 */
using UnityEngine;

public class CollectSound : MonoBehaviour 
{
	public bool onlyCollectOnce;
	float respawnOn;

	public AudioClip[] clips;
	public int playThisClip;

	public Material CollectSound_blau;
	public Material CollectSound_braun; 
	public Material CollectSound_gelb; 
	public Material CollectSound_gruen; 
	public Material CollectSound_lila; 
	public Material CollectSound_orange; 
	public Material CollectSound_rot; 

    public ParticleEmitter particles_blau;
    public ParticleEmitter particles_braun;
    public ParticleEmitter particles_gelb;
    public ParticleEmitter particles_gruen;
    public ParticleEmitter particles_lila;
    public ParticleEmitter particles_orange;
    public ParticleEmitter particles_rot;
    ParticleEmitter particleEffect;

    GameController gameController;

    void Start () 
	{
        gameController = GameController.GetInstance();
		
	}

	void Awake () 
	{
		// Integer Random.Range excludes its maximum, so with three clips the index is 0, 1 or 2.
		playThisClip = Random.Range(0, clips.Length);
		// Gives 0 to 5, and each value maps to one colour name below, which selects both the
		// material and the particle prefab.
		int farbe = Random.Range(0, 6);
		
		string col = "blau"; 
		if(farbe == 0){ col = "blau"; }
		if(farbe == 1){ col = "gruen"; }
		if(farbe == 2){ col = "gelb"; }
		if(farbe == 3){ col = "rot"; }
		if(farbe == 4){ col = "orange"; }
		if(farbe == 5){ col = "lila"; }		
		
		if(col == "blau") 
		{ 
			renderer.material = CollectSound_blau ;
			particleEffect = particles_blau;
		}
		if(col == "gruen") 
		{ 
			renderer.material = CollectSound_gruen; 
			particleEffect = particles_gruen;
		}
		if(col == "gelb") 
		{ 
			renderer.material = CollectSound_gelb; 
			particleEffect = particles_gelb;
		} 
		if(col == "rot") 
		{ 
			renderer.material = CollectSound_rot; 
			particleEffect = particles_rot;
		}
		if(col == "orange") 
		{ 
			renderer.material = CollectSound_orange; 
			particleEffect = particles_orange;
		}
		if(col == "lila") 
		{ 
			renderer.material = CollectSound_lila;
			particleEffect = particles_lila;
		}
		animation.Play();
    }
	
	void Update () 
	{
		// Zero means no respawn is pending. A positive value is a level time after which the
		// object is shown and the timer is cleared.
		if(respawnOn > 0 && respawnOn < Time.timeSinceLevelLoad)
		{ 
			respawnOn = 0; 
			transform.renderer.enabled = true; 
		}
    }

	public void Remove () 
	{
        // Both calls read transform.position, so they run before Destroy. PlayClipAtPoint plays on
        // its own temporary source, so the sound outlives this object.
        ParticleMagic();
        PlayCollectClip();
		Destroy(gameObject); 
	}
	
        void ParticleMagic()
        {
			ParticleEmitter particle = Instantiate(particleEffect, transform.position, Quaternion.identity) as ParticleEmitter;
            particle.Emit();
            // The spawned emitter clone is removed two seconds later.
            Destroy(particle.gameObject, 2f);			
        }	
	
	public bool isActive()
	{
		if(respawnOn == 0) { return true; }
		else return false;
	}

    public void PlayCollectClip()
    {
        AudioSource.PlayClipAtPoint(clips[playThisClip], transform.position, gameController.GetSoundVolume());
    }
}
