using UnityEngine;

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
