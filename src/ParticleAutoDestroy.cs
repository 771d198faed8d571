/*
 * Each frame, once its particle system stops being alive, passes this object to
 * PoolingSystem.DestroyAPS.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour {
    private ParticleSystem particle;
	void Awake () {
		particle = GetComponent<ParticleSystem>();
	}

	void Update () {
        if(particle && !particle.IsAlive()) {
            PoolingSystem.DestroyAPS(gameObject);
        }
	}
}
