/*
 * Spawns effect prefabs at given positions and removes them later. Each named Clone method passes
 * a fixed prefab to CloneParticle, mostly with the "Particle" sorting layer at order 1 and a
 * 5-second life (10 for bullet holes). CloneParticle instantiates the prefab and parents it under
 * the given object or under this manager. It sets the sorting layer and order on every
 * ParticleSystem renderer, plays them, and starts a coroutine that despawns the object through
 * TrashMan after the delay. DestroyAllParticle cancels those pending timers and despawns
 * everything still under this manager.
 */
using UnityEngine;
using System.Collections;

public class ParticleManager : MonoBehaviour {
	public	GameObject vehicleHitEffect;
	public 	GameObject	hitEffect;
	public 	GameObject	deathEffect;
	public	GameObject	explosion;
	public 	GameObject	smallExplosion;
	public 	GameObject	airExplosion;
	public	GameObject	smallGroundExplosion;
	public 	GameObject	groundEffect;
	public 	GameObject  pubCollectedEffect;
	
	// BULLET HOLE
	public	GameObject[]	groundConcreteBulletholds;
	public	GameObject[]	groundBigBulletholds;
	
	public GameObject CloneAirExplosion(Vector3 pos) {
		return CloneParticle(airExplosion, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneSmallExplosion(Vector3 pos) {
		return CloneParticle(smallExplosion, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneSmallGroundExplosion(Vector3 pos) {
		return CloneParticle(smallGroundExplosion, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneExplosion(Vector3 pos, string layerName, int order, float destroyTime, GameObject parent = null) {
		return CloneParticle(explosion, pos, layerName, order, destroyTime, parent);
	}
	
	public GameObject ClonePubCollectEffect(Vector3 pos) {
		return CloneParticle(pubCollectedEffect, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneConcreteBulletHole(Vector3 pos) {
		// Random.Range with ints excludes the upper bound, so any index is valid. The array must
		// not be empty, because Random.Range(0, 0) returns 0 and indexing an empty array throws.
		return CloneParticle(groundConcreteBulletholds[Random.Range(0, groundConcreteBulletholds.Length)], pos, "Particle", 1, 10f);
	}
	
	public GameObject CloneBigConcreteBulletHole(Vector3 pos) {
		return CloneParticle(groundBigBulletholds[Random.Range(0, groundBigBulletholds.Length)], pos, "Particle", 1, 10f);
	}
	
	public GameObject CloneGroundEffect(Vector3 pos) {
		return CloneParticle(groundEffect, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneVehicleHitEffect(Vector3 pos) {
		return CloneParticle(vehicleHitEffect, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneHitEffect(Vector3 pos) {
		return CloneParticle(hitEffect, pos, "Particle", 1, 5f);
	}
	
	public GameObject CloneDeathEffect(Vector3 pos, string layerName, int order, float destroyTime, GameObject parent = null) {
		return CloneParticle(deathEffect, pos, layerName, order, destroyTime, parent);
	}
		
	public GameObject CloneParticle(GameObject template, Vector3 pos, string layerName, int order, float destroyTime, GameObject parent = null)
	{
		// Spawned with identity rotation, so any rotation set on the prefab root is not kept.
		GameObject newGameObject = (GameObject)Instantiate(template, pos, Quaternion.identity);
		if (parent != null) {
			newGameObject.transform.parent = parent.transform;
		} else {
			// Without a parent the clone sits under this manager, which is what DestroyAllParticle
			// searches.
			newGameObject.transform.parent = transform;
		}
        ParticleSystem tempSystem = newGameObject.GetComponent<ParticleSystem>();
        
		if (tempSystem != null)
		{
			// Each ParticleSystem object needs a Renderer; otherwise GetComponent returns null and
			// this line throws.
			tempSystem.GetComponent<Renderer>().sortingLayerName = layerName;
			tempSystem.GetComponent<Renderer>().sortingOrder     = order;
			tempSystem.Play();
		}
		// GetComponentsInChildren also returns the root's own system, so the root gets its layer,
		// order and Play a second time here.
		ParticleSystem[] tempChildrenSystem = newGameObject.GetComponentsInChildren<ParticleSystem>();
				
		if (tempChildrenSystem.Length > 0)
		{
			foreach (ParticleSystem child in tempChildrenSystem)
			{
				child.GetComponent<Renderer>().sortingLayerName = layerName;
				child.GetComponent<Renderer>().sortingOrder     = order;
				child.Play();		
			}
		}
		DestroyGameObject(newGameObject, destroyTime);
		return	newGameObject;
	}
	
	/// <summary>
	/// Legacy ParticleEmitter variant. With IsEnit false, each emitter bursts emitNo particles and
	/// then keeps emitting; with true, it only switches on continuous emission.
	/// </summary>
	public GameObject CloneParticleEmitter(GameObject template, Vector3 pos, string layerName, int order, int emitNo, float destroyTime, bool IsEnit = true, GameObject parent = null)
	{
		GameObject newGameObject = (GameObject)Instantiate(template, pos, Quaternion.identity);
		if (parent != null) {
			newGameObject.transform.parent = parent.transform;
		} else {
			newGameObject.transform.parent = transform;
		}
		ParticleEmitter tempEmitter = newGameObject.GetComponent<ParticleEmitter>();
		if (tempEmitter != null)
		{
			tempEmitter.GetComponent<Renderer>().sortingLayerName = layerName;
			tempEmitter.GetComponent<Renderer>().sortingOrder     = order;
			if (!IsEnit)
			tempEmitter.Emit(emitNo);
			tempEmitter.emit = true;
		}

		ParticleEmitter[] tempChildrenEmitter = newGameObject.GetComponentsInChildren<ParticleEmitter>();
		foreach (ParticleEmitter child in tempChildrenEmitter)
			{
				child.GetComponent<Renderer>().sortingLayerName = layerName;
				child.GetComponent<Renderer>().sortingOrder     = order;
				// The root's own emitter is in this list too and has had its burst above.
				if (!IsEnit && child != tempEmitter)
				child.Emit(emitNo);
				child.emit = true;
			}
		DestroyGameObject(newGameObject, destroyTime);
		return	newGameObject;
	}

	
	/// <summary>
	/// Same steps as the returning CloneParticle, but the rotation is applied after instantiation
	/// and nothing is returned.
	/// </summary>
	public void CloneParticle(GameObject template, Vector3 pos, string layerName, int order, Quaternion rotation, float destroyTime, GameObject parent = null)
	{
		GameObject newGameObject = (GameObject)Instantiate(template, pos, Quaternion.identity);
		newGameObject.transform.rotation = rotation;
		if (parent != null) {
			newGameObject.transform.parent = parent.transform;
		} else {
			newGameObject.transform.parent = transform;
		}
        ParticleSystem tempSystem = newGameObject.GetComponent<ParticleSystem>();
        
		if (tempSystem != null)
		{
			tempSystem.GetComponent<Renderer>().sortingLayerName = layerName;
			tempSystem.GetComponent<Renderer>().sortingOrder     = order;
			tempSystem.Play();
		}
		ParticleSystem[] tempChildrenSystem = newGameObject.GetComponentsInChildren<ParticleSystem>();
				
		if (tempChildrenSystem.Length > 0)
		{
			foreach (ParticleSystem child in tempChildrenSystem)
			{
				child.GetComponent<Renderer>().sortingLayerName = layerName;
				child.GetComponent<Renderer>().sortingOrder     = order;
				child.Play();		
			}
		}
		DestroyGameObject(newGameObject, destroyTime);
	}
	
	#region DESTROY PARTICLE
	private void DestroyGameObject(GameObject obj, float delayTime)
	{
		StartCoroutine(DestroyWithDelay(obj, delayTime));
	}
	
	/// <summary>
	/// The null check uses Unity's overloaded comparison, so an object destroyed during the wait is
	/// skipped. The coroutine runs on this manager, so StopAllCoroutines here cancels every pending
	/// despawn.
	/// </summary>
	private IEnumerator DestroyWithDelay(GameObject obj, float delayTime)
	{
		yield return new WaitForSeconds(delayTime);
		if (obj != null) {
			TrashMan.despawn(obj);
		}
	}
	
	#endregion
		
	public void DestroyAllParticle() {
		try {
			// Stops the pending timers first, so no delayed despawn fires after the immediate ones
			// are scheduled.
			StopAllCoroutines();
			// By default only active objects are returned, so inactive effects are left alone. An
			// effect with nested systems gets one despawn per object that holds a system.
			ParticleSystem[] tempChildrenSystem = GetComponentsInChildren<ParticleSystem>();
			
			if (tempChildrenSystem.Length > 0)
			{
				foreach (ParticleSystem child in tempChildrenSystem)
				{
					StartCoroutine(DestroyWithDelay(child.gameObject, 0));
				}
			}
			ParticleEmitter[] temChildParticleEmitter = GetComponentsInChildren<ParticleEmitter>();
			foreach (ParticleEmitter temp in temChildParticleEmitter) {
				StartCoroutine(DestroyWithDelay(temp.gameObject, 0));
			}
		} catch (System.Exception ex) {
			Debug.Log(ex.Message);
		}
	}
}
