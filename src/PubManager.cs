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

/// <summary>
/// A pickup. Touched by any form of the player's car (Player layer), it applies its PubType once
/// and goes away.
/// </summary>
public class Pub : MonoBehaviour {
	public PubType pubType;
	private bool IsCollected;

	void OnTriggerEnter(Collider other) {
		if(IsCollected || other.gameObject.layer != LayerMask.NameToLayer("Player"))
			return;
		IsCollected = true;
		PlayerController player = GameManager.Instance.player;
		switch(pubType) {
			case PubType.MonsterTruck:
				player.ActiveMonsterTruck();
				break;
			case PubType.SupperTank:
				player.ActiveSupperTank();
				break;
			case PubType.Nitro:
				player.ActiveNitro();
				break;
			case PubType.Nuke:
				player.NukeCount++;
				break;
			case PubType.Health:
				// A quarter of the full health back.
				player.ChangeHealth(player.playerHealthOriginal / 4);
				break;
			case PubType.Shield:
				player.ActiveShield();
				break;
			default:
				// The weapon kinds, by the names BatMobileController switches on.
				player.WeaponPromoted(pubType.ToString());
				break;
		}
		Utils.PlaySound(GameConst.GameSound.iteming);
		GameHelper.Instance.ParticleManager.ClonePubCollectEffect(transform.position);
		Destroy(gameObject);
	}
}
