/*
 * Keeps a particle system in step with the shared combat pause flag, and when destruir is set,
 * counts timer down while unpaused and destroys the object once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Part_destroy : MonoBehaviour {

	public float timer = 0.3f;
	ParticleSystem part;
	public bool destruir;

	void Start () {
		part = GetComponent<ParticleSystem> ();
	}
	void Update () {


        if (Combate.combate.pause)
        {
                if (!part.isPaused)
                {
                    part.Pause();
                }
        }
        else
        {
            // The countdown is skipped during pause, so paused time never shortens the lifetime.
            if (destruir)
            {
                timer -= Time.deltaTime;

                if (timer <= 0)
                {
                    Destroy(gameObject);
                }
            }

            if (part.isPaused)
            {
                part.Play();
             }
        }

	}
}
