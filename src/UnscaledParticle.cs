using UnityEngine;

public class UnscaledParticle : MonoBehaviour {
    ParticleSystem particle;
    // Use this for initialization
    void Start () {
        particle = GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        // Advances by unscaled time, so particles keep moving when Time.timeScale is 0.
        particle.Simulate(Time.unscaledDeltaTime, false, false);
    }
}
