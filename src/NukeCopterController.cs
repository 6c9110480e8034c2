using UnityEngine;
using System.Collections;

/// <summary>
/// Moves along world +z (Space.World). It releases the bomb to physics about 2.1 s
/// after Start and destroys itself 10 s later.
/// </summary>
public class NukeCopterController : MonoBehaviour {

	public GameObject nukeBomb;
	public float vehicleSpeed = 10f;
	private float destroyTime = 10f;
	// Use this for initialization
	void Start () {
		StartCoroutine(LateInit());
	}
	
	IEnumerator LateInit(){
		yield return new WaitForSeconds(0.1f);

		StartCoroutine(Fire());

		Utils.SoundSetting(gameObject);
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.forward*Time.deltaTime*vehicleSpeed, Space.World);
	}
	
	IEnumerator Fire() {

		yield return new WaitForSeconds(2);
		//Fire
		if(nukeBomb != null) {
			nukeBomb.GetComponent<Rigidbody>().isKinematic = false;
		}
		yield return new WaitForSeconds(destroyTime);
		Destroy(gameObject);
	}
}
