using UnityEngine;
using System.Collections;

/// <summary>
/// Drops a pickup, picked at random from the prefabs under Prefab/Pubs, every dropInterval seconds
/// while the game runs, dropDistance ahead of the player in a random ground lane. GameManager stops
/// the drops at game over.
/// </summary>
public class PubManager : MonoBehaviour {
	public float dropInterval = 8f;
	public float dropDistance = 80f;
	public float pubLifeTime = 30f;
	private GameObject[] pubObjects;

	public void StartGame() {
		pubObjects = Resources.LoadAll<GameObject>("Prefab/Pubs");
		StartCoroutine(DropPubThread());
	}

	IEnumerator DropPubThread() {
		while(APIConsts.gamestatus == (int)GameState.RUN) {
			yield return new WaitForSeconds(dropInterval);
			GameObject[] lanes = GameManager.Instance.enemyManager.GroundStartPoint;
			Vector3 pos = lanes[Random.Range(0, lanes.Length)].transform.position;
			pos.z = GameManager.Instance.player.ActiveTransform.position.z + dropDistance;
			GameObject go = (GameObject) Instantiate(pubObjects[Random.Range(0, pubObjects.Length)], pos, Quaternion.identity);
			go.transform.parent = transform;
			Destroy(go, pubLifeTime);
		}
	}
}
