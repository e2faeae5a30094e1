/*
 * Celebrates the ball reaching the goal. The first time an object named Ball enters the trigger,
 * one of five colour combinations is picked at random. Three particle bursts of that combination
 * are spawned at the goal, and then the level controller is told through GoalReached. The shot
 * flag makes the bursts and the GoalReached call happen once per goal.
 */
using UnityEngine;

public class Goal : MonoBehaviour 
{
    public ParticleEmitter particles_blau;
    public ParticleEmitter particles_gelb;
    public ParticleEmitter particles_gruen;
    public ParticleEmitter particles_lila;
    public ParticleEmitter particles_orange;
    public ParticleEmitter particles_rot;
    /// <summary>
    /// Scratch emitter reused for each of the three bursts; afterwards it holds the last one
    /// spawned.
    /// </summary>
    ParticleEmitter effect;

    /// <summary>
    /// Scratch random extra reused for each burst's emission range.
    /// </summary>
    int count;
	/// <summary>
	/// Set after the first Ball entry so later entries do nothing.
	/// </summary>
	bool shot;

    void OnTriggerEnter (Collider col) 
	{
		if(col.name == "Ball" && !shot)
		{
			// Gives 0 to 4, one value per combination below. Each combination spawns a small, a
			// medium and a large burst that differ only in prefab.
			int farbe = Random.Range(0, 5);
			
			if(farbe == 0)
			{
				// Random.value lies in [0,1], so count is 0 to 20. With 0.5, count is 10 and this
				// burst emits between 20 and 30 particles.
				count = Mathf.FloorToInt(Random.value * 20);
				effect = Instantiate(particles_rot, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 20;
				effect.maxEmission = count + 20;
				effect.Emit();
				
				// Medium burst emits from 100 up to 100+count, where count is 0 to 100.
				count = Mathf.FloorToInt(Random.value * 100);
				effect = Instantiate(particles_lila, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 100;
				effect.maxEmission = count + 100;
				effect.Emit();
				
				// Large burst emits from 150 up to 150+count, where count is 0 to 200. For
				// example, Random.value 0.25 gives 50, so the range is 150 to 200.
				count = Mathf.FloorToInt(Random.value * 200);
				effect = Instantiate(particles_blau, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 150;
				effect.maxEmission = count + 150;
				effect.Emit();
			}

			if(farbe == 1)
			{
				// Same three sizes as above, using particles_gelb, particles_orange and
				// particles_rot.
				count = Mathf.FloorToInt(Random.value * 20);
				effect = Instantiate(particles_gelb, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 20;
				effect.maxEmission = count + 20;
				effect.Emit();

				count = Mathf.FloorToInt(Random.value * 100);
				effect = Instantiate(particles_orange, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 100;
				effect.maxEmission = count + 100;
				effect.Emit();

				count = Mathf.FloorToInt(Random.value * 200);
				effect = Instantiate(particles_rot, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 150;
				effect.maxEmission = count + 150;
				effect.Emit();
			}			

			if(farbe == 2)
			{
				count = Mathf.FloorToInt(Random.value * 20);
				effect = Instantiate(particles_gelb, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 20;
				effect.maxEmission = count + 20;
				effect.Emit();
				
				count = Mathf.FloorToInt(Random.value * 100);
				effect = Instantiate(particles_blau, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 100;
				effect.maxEmission = count + 100;
				effect.Emit();
				
				count = Mathf.FloorToInt(Random.value * 200);
				effect = Instantiate(particles_gruen, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 150;
				effect.maxEmission = count + 150;
				effect.Emit();
			}		
			
			if(farbe == 3)
			{
				count = Mathf.FloorToInt(Random.value * 20);
				effect = Instantiate(particles_lila, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 20;
				effect.maxEmission = count + 20;
				effect.Emit();
				
				count = Mathf.FloorToInt(Random.value * 100);
				effect = Instantiate(particles_gelb, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 100;
				effect.maxEmission = count + 100;
				effect.Emit();
				
				count = Mathf.FloorToInt(Random.value * 200);
				effect = Instantiate(particles_orange, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 150;
				effect.maxEmission = count + 150;
				effect.Emit();
			}			
			
			if(farbe == 4)
			{
				count = Mathf.FloorToInt(Random.value * 20);
				effect = Instantiate(particles_rot, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 20;
				effect.maxEmission = count + 20;
				effect.Emit();
				
				count = Mathf.FloorToInt(Random.value * 100);
				effect = Instantiate(particles_blau, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 100;
				effect.maxEmission = count + 100;
				effect.Emit();
				
				count = Mathf.FloorToInt(Random.value * 200);
				effect = Instantiate(particles_lila, transform.position, Quaternion.identity) as ParticleEmitter;
				effect.minEmission = 150;
				effect.maxEmission = count + 150;
				effect.Emit();
			}			
			
			// Marks the goal used before notifying the level controller, so any later Ball entry
			// skips everything above.
			shot = true;
			LevelController levelController = LevelController.GetInstance();
			levelController.GoalReached(gameObject);
		}
	}	
}
