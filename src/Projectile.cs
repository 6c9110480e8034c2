/*
 * Moves a physics projectile, makes it explode when it hits something or when its lifetime runs
 * out, and can steer it toward a target. Start calls Init, which launches the rigidbody and sets
 * the IsInit flag that Update waits for. Update counts the lifetime, keeps a constant speed when
 * there is no launch force, and turns seekers toward a target. A collision or a timeout leads to
 * Explode, which spawns effects, bullet holes, cluster bomblets and sound, then destroys the
 * projectile.
 */
using System;
using UnityEngine;

public class Projectile : MonoBehaviour
{
    /// <summary>
    /// Seconds since Init, compared against lifetime in Update.
    /// </summary>
    private float lifeTimer;

    public float damage = 100f;

    public float speed = 10f;

    public float initialForce = 1000f;

    public float lifetime = 30f;

    public float seekRate = 1f;

    public float targetListUpdateRate = 1f;

    public int clusterBombNum = 6;

    public ProjectileType projectileType;

    public DamageType damageType;

    public bool IsPlayerWeapon;

    public GameObject explosion;

    public GameObject clusterBomb;

    public AudioClip explosionSound;

    public BulletHoleType bulletHoleType;

    public LayerMask explosionSoundAtLayer;

    private bool IsInit;

    private void Start()
    {
        this.Init();
    }

    private void Update()
    {
        if (IsInit == false)
            return;
        this.lifeTimer += Time.deltaTime;
        // Destroy takes effect at the end of the frame, so the rest of this Update still runs
        // after a timeout.
        if (this.lifeTimer >= this.lifetime)
            this.Explode(this.transform.position);
        // With no launch force, velocity is reset every frame to forward times speed, so a
        // seeker's turning also changes its path.
        if (this.initialForce == 0f)
            this.GetComponent<Rigidbody>().velocity = this.transform.forward * this.speed;
        if (this.projectileType == ProjectileType.Seeker)
        {
            Vector3 targetPosition;
            if (IsPlayerWeapon)
            {
                Vector3 airClosestEnemy = GameManager.Instance.enemyManager.GetAirClosestEnemy();
                // Vector3.zero means no air enemy was found, so the closest enemy of any kind is
                // used instead.
                if (airClosestEnemy == Vector3.zero)
                    airClosestEnemy = GameManager.Instance.enemyManager.GetClosestEnemy();
                targetPosition = airClosestEnemy;
            }
            else
                targetPosition = GameManager.Instance.player.ActiveTransform.position;
            Quaternion to = Quaternion.LookRotation(targetPosition - this.transform.position);
            // This is a partial turn each frame: with seekRate 1 at 60 fps, the rotation moves
            // about 1/60 of the way toward the target.
            this.transform.rotation = Quaternion.Lerp(this.transform.rotation, to, Time.deltaTime * this.seekRate);
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        bool isPlaySound = false;
        bool isGround = false;
        // This tests the collider's layer bit against the mask, so a collider on layer 8 matches
        // only if bit 256 is set.
        if ((explosionSoundAtLayer & (1 << col.gameObject.layer)) == (1 << col.gameObject.layer))
            isPlaySound = true;
        if (col.gameObject.tag == "Ground")
            isGround = true;
        this.Hit(col, isPlaySound, isGround);
    }

    private void Hit(Collision col, bool isPlaySound = false, bool isGround = false)
    {
        // Explode is called before damage is sent; this works because Destroy is deferred.
        this.Explode(col.contacts[0].point, isPlaySound, isGround);
        if (this.damageType != DamageType.Damage)
            return;
        // The damage is sent negated, so damage 100 calls ChangeHealth(-100) on the hit object or
        // its parents.
        col.collider.gameObject.SendMessageUpwards("ChangeHealth", -this.damage, SendMessageOptions.DontRequireReceiver);
    }

    private void Explode(Vector3 position, bool isPlaySound = false, bool isGround = false)
    {
        if (this.explosion != null)
        {
            UnityEngine.Object.Instantiate(this.explosion, position, Quaternion.identity);
            if (this.name.Contains("NukeBomb"))
            {
                GameHelper.Instance.ParticleManager.CloneGroundEffect(this.transform.position);
                GameManager.Instance.enemyManager.OnNukeBomb();
            }
        }
        if (isGround)
        {
            if (bulletHoleType == BulletHoleType.Concrete)
                GameHelper.Instance.ParticleManager.CloneConcreteBulletHole(position);
            else if (bulletHoleType == BulletHoleType.BigConcrete)
                GameHelper.Instance.ParticleManager.CloneBigConcreteBulletHole(position);
        }
        if (this.projectileType == ProjectileType.ClusterBomb && this.clusterBomb != null)
        {
            // clusterBombNum 6 spawns 6 bomblets, all at this projectile's position and rotation.
            for (int index = 0; index < this.clusterBombNum; ++index)
                UnityEngine.Object.Instantiate(this.clusterBomb, this.transform.position, this.transform.rotation);
        }
        if (isPlaySound && this.explosionSound != null)
        {
            GameHelper.Instance.soundManager.PlayOneShoot(this.explosionSound, position);
        }
        UnityEngine.Object.Destroy(this.gameObject);
    }

    public void MultiplyDamage(float amount)
    {
        this.damage *= amount;
    }

    /// <summary>
    /// Init applies the force only once, so this changes the launch only if it is called before
    /// Start; multiplying by 0 switches Update to constant-speed movement.
    /// </summary>
    public void MultiplyInitialForce(float amount)
    {
        this.initialForce *= amount;
    }

    private void Init()
    {
        this.lifeTimer = 0.0f;
        this.GetComponent<Rigidbody>().velocity = Vector3.zero;
        this.GetComponent<Rigidbody>().AddRelativeForce(0.0f, 0.0f, this.initialForce);
        // This replaces any mask set in the Inspector, so the explosion sound plays only on
        // Player-layer hits.
        this.explosionSoundAtLayer = (LayerMask) (1 << LayerMask.NameToLayer("Player"));
        this.IsInit = true;
    }
}
