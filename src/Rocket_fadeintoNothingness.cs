/*
 * Detach effect: StartDetach swaps the material, stops the exhaust particles and plays a sound.
 * Each later frame drifts the object and fades it out, then destroys it after fadetime seconds.
 */
using UnityEngine;

public class Rocket_fadeintoNothingness : MonoBehaviour {
	private bool started=false;
	public float fadestart=0;
	public float fadetime=7;
	private float timecounter = 0;
	private Vector3 direction;
	public Material newMaterial;
	public ParticleSystem[] exhausts;
	public AudioSource detachsound;
	
	public void StartDetach(Vector3 thedirection){
		started=true;
		direction = thedirection;
		GetComponent<Renderer>().material = newMaterial;
		foreach (ParticleSystem pe in exhausts){
			pe.Stop();
		} 
		
		if (detachsound != null){
			detachsound.Play();
		}
	}
	
	void Update(){
		if(started){
			timecounter+=Time.deltaTime;
			// direction is a per-second velocity. Translate applies it in local space by default.
			transform.Translate(direction * Time.deltaTime);
			// Alpha falls linearly as 1 - timecounter/fadetime. With fadetime 7, alpha is 0.5
			// after 3.5 s and reaches 0 at 7 s.
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 1-1/fadetime*timecounter);
			if (timecounter > fadetime){
				Destroy(gameObject);
			}
		}
	}
}
