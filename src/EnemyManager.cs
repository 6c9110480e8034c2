/*
 * Spawns enemies wave by wave at timed start points and tracks the nearest live enemy for aiming.
 * Start marks every ground and air slot free, then LateInit, a tenth of a second later, fetches
 * the player data, loads the traffic prefabs and creates the enemys table, and IsInitialized
 * reports that point. CreateEnemy starts the campaign or endless loop; each walks levels and their
 * waves through CreateWaveEnemy, which starts one CreateEnemy(Enemy) spawner per entry. Each spawn
 * takes a random free slot and frees it again ReleaseSlotFreeInSecon seconds later, and
 * non-traffic spawns are stored by name in enemys, which CheckClosestEnemy scans once a second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Random = UnityEngine.Random;

public class EnemyManager : MonoBehaviour {
	/// <summary>
	/// Spawn points for every enemy type except Air, traffic included; slot i of IsGroundSlotFree
	/// tracks point i.
	/// </summary>
	public GameObject[] GroundStartPoint;

	public GameObject[] AirStartPoint;

	/// <summary>
	/// True while the matching start point may be used; a spawn sets it false and ReleaseGroundSlot
	/// sets it back to true.
	/// </summary>
	private bool[] IsGroundSlotFree;

	private bool[] IsAirSlotFree;

	private PlayerInfo playerInfo;

	/// <summary>
	/// Traffic prefabs loaded once in LateInit; a traffic entry without a recycle bin picks one of
	/// them at random.
	/// </summary>
	private GameObject[] trafficObjects;

	/// <summary>
	/// Set only after LateInit has read playerInfo and created enemys; before that enemys is null.
	/// </summary>
	public bool IsInitialized;

	/// <summary>
	/// Spawned non-traffic enemies, keyed by their generated name, with the GameObject as value.
	/// </summary>
	public ConcurrentHashTable enemys;

	/// <summary>
	/// Pause in seconds before each endless-mode level after the first.
	/// </summary>
	private float waveDelayTime = 10f;

	/// <summary>
	/// Level being played; its location prefixes each spawned enemy's name.
	/// </summary>
	private Level currentLevel;

	/// <summary>
	/// Taken by ClearAllEnemy and getGroundSlotFree.
	/// </summary>
	private object objLock = new object();

    /// <summary>
    /// Results of the last CheckClosestEnemy scan.
    /// </summary>
    public GameObject closestEnemy, closestAirEnemy;
    /// <summary>
    /// Seconds a start point stays taken after a spawn before another enemy may use it.
    /// </summary>
    public float ReleaseSlotFreeInSecon = 5f;

    void Start()
    {
        // Array sizes follow the start point arrays, and every slot starts free.
        this.IsGroundSlotFree = new bool[this.GroundStartPoint.Length];
        this.IsAirSlotFree = new bool[this.AirStartPoint.Length];
        for (int i = 0; i < this.GroundStartPoint.Length; i++)
        {
            this.IsGroundSlotFree[i] = true;
        }
        for (int j = 0; j < this.IsAirSlotFree.Length; j++)
        {
            this.IsAirSlotFree[j] = true;
        }
        base.StartCoroutine(this.LateInit());
    }

    private IEnumerator LateInit()
    {
        // enemys stays null until this runs, so ClearAllEnemy and RemoveEnemy do nothing before
        // then.
        yield return new WaitForSeconds(0.1f);
        this.playerInfo = GameHelper.Instance.playerInfo;
        this.trafficObjects = Resources.LoadAll<GameObject>("Prefab/Traffic");
        this.enemys = new ConcurrentHashTable();
        this.IsInitialized = true;
        yield break;
    }

    /// <summary>
    /// Despawns every tracked enemy through TrashMan and then empties the table.
    /// </summary>
    public void ClearAllEnemy()
    {
        lock (this.objLock)
        {
            if (this.enemys != null)
            {
                foreach (DictionaryEntry enemyEntry in this.enemys)
                {
                    TrashMan.despawn((GameObject)enemyEntry.Value);
                }
                this.enemys.Clear();
            }
        }
    }

    /// <summary>
    /// Drops the name from tracking without despawning the object; unknown names are ignored.
    /// </summary>
    public void RemoveEnemy(string sname)
    {
        if (this.enemys != null && this.enemys.ContainsKey(sname))
        {
            this.enemys.Remove(sname);
        }
    }

    /// <summary>
    /// With no closest enemy set, returns a point 1000 units ahead of the player's active
    /// transform, so there is always something to aim at.
    /// </summary>
    public Vector3 GetClosestEnemy()
    {
        Vector3 result = Vector3.zero;
        if (this.closestEnemy != null)
        {
            result = this.closestEnemy.transform.position;
        }
        else
        {
            result = GameManager.Instance.player.ActiveTransform.position + GameManager.Instance.player.ActiveTransform.forward * 1000f;
        }
        return result;
    }

    /// <summary>
    /// Unlike GetClosestEnemy, this returns Vector3.zero when no air enemy is set, so callers have
    /// to read zero as none.
    /// </summary>
    public Vector3 GetAirClosestEnemy()
    {
        Vector3 result = Vector3.zero;
        if (this.closestAirEnemy != null)
        {
            result = this.closestAirEnemy.transform.position;
        }
        return result;
    }

    /// <summary>
    /// Only live enemies more than 1 unit ahead of the player on z count: with the player at z 0,
    /// an enemy at z 0.5 is skipped even if it is the nearest. Distance is full 3D, and 100000 is
    /// the starting bound, so nothing farther than that is picked. enemys must already exist, so
    /// this needs LateInit to have run.
    /// </summary>
    public void CheckClosestEnemy()
    {

        Transform player = GameManager.Instance.player.ActiveTransform;
		GameObject closestAir = null;
		GameObject closest = null;
		float minDistance = 100000f;
		float minAirDistance = 100000f;
		foreach (object obj in this.enemys)
		{
			GameObject enemyObject = (GameObject)((DictionaryEntry)obj).Value;
			// Entries whose object is gone, or whose controller is missing or dead, are skipped.
			EnemyController enemy = this.GetEnemy(enemyObject);
			if (enemyObject != null && enemy != null && !enemy.IsDeath)
			{
				float distance = Vector3.Distance(enemyObject.transform.position, player.transform.position);
				if (enemyObject.transform.position.z > player.transform.position.z + 1f)
				{
					if (minDistance > distance)
					{
						minDistance = distance;
						closest = enemyObject;
					}
					if (enemy.enemyType == EnemyType.Air && minAirDistance > distance)
					{
						minAirDistance = distance;
						closestAir = enemyObject;
					}
				}
			}
		}
        
		// Both fields become null when nothing qualifies, and GetClosestEnemy then aims straight
		// ahead.
		this.closestAirEnemy = closestAir;
		this.closestEnemy = closest;
    }

	private void OnDisable()
	{
		// Stops every coroutine this component started, spawners and slot releases included.
		StopAllCoroutines();
	}

    /// <summary>
    /// The spawn loops read playerInfo and fill enemys, so this needs IsInitialized to be true
    /// first.
    /// </summary>
    public void CreateEnemy()
    {
        // GameMode.LEVEL is campaign. Every other value runs endless mode.
        if (APIConsts.gameMode == (int)APIConsts.GameMode.LEVEL)
        {
            this.StartCoroutine(CreateCampaignModeEnemy());//Create Enemy in campaign mode                
        }
        else
        {
            this.StartCoroutine(CreateEndlessModeEnemy());
        }
        // The target scan runs once a second and stops for good when gamestatus leaves RUN; only
        // another CreateEnemy call starts it again.
        this.StartCoroutine(ClosestEnemyThread());
    }

    private IEnumerator ClosestEnemyThread()
    {
        // The first scan comes one second after start; gamestatus is checked only before each
        // wait, so one more scan can follow a change of state.
        while (APIConsts.gamestatus == (int)GameState.RUN)
        {
            yield return new WaitForSeconds(1f);
            this.CheckClosestEnemy();
        }
        yield break;
    }

    /// <summary>
    /// This cycles through the selected endless entry's levels for as long as gamestatus is RUN,
    /// starting over from the first level each time.
    /// </summary>
    private IEnumerator CreateEndlessModeEnemy()
	{
		yield return new WaitForSeconds(0.5f);
		// gamestatus is checked only between full passes, so after RUN ends the remaining waves
		// still wait out their intervals, but their spawners place nothing.
		while (APIConsts.gamestatus == (int)GameState.RUN)
		{
            // The endless entry is read again on each pass, so a new selectedEndlessLevelIndex
            // takes effect from the next pass.
            endlessLevel endlessLevel = playerInfo.endlessLevels[playerInfo.selectedEndlessLevelIndex];
            Debug.Log("Create EndlessName:" + endlessLevel.endlessLevelname);
            Level itemlevel = null;
            for (int i = 0; i < endlessLevel.levels.Length; i++)
            {
                itemlevel = endlessLevel.levels[i];
                currentLevel = itemlevel;
                // The first level keeps the background already showing; each later level loads its
                // location's background and then waits waveDelayTime.
                if (i > 0 && itemlevel != null)
                {
                    Debug.Log("Load Background for Level:" + itemlevel.location);
                    GameManager.Instance.parallaxManager.LoadNextBackground(itemlevel.location);
                }
                if (i > 0)
                {
                    yield return new WaitForSeconds(waveDelayTime);
                }
                // Waves run one after another, because each yield waits for CreateWaveEnemy to
                // finish.
                for (int j = 0; j < itemlevel.waves.Length; j++)
                {
                    Wave currentwave = itemlevel.waves[j];
                    yield return StartCoroutine(CreateWaveEnemy(currentwave));
                }
            }
		}
		yield break;
	}

    /// <summary>
    /// All spawners of the wave start at once, each with its own starttime. The wave then holds
    /// until wave.Interval has elapsed, checked before each 1 s wait. For example, Interval 4.5
    /// sees 5 at t=5 and leaves at about t=6, while Interval 0 returns at once. Spawners still
    /// running then are stopped.
    /// </summary>
    private IEnumerator CreateWaveEnemy(Wave wave)
    {
        float startime = Time.time;
        float interval = 0;
        Debug.Log("Start CreateWaveEnemy with interval:" + wave.Interval);
        // The enumerators are kept so that the same ones can be passed to StopCoroutine
        // afterwards.
        IEnumerator[] spawners = new IEnumerator[wave.enemys.Length];
        for (int i = 0; i < wave.enemys.Length; i++)
        {
            this.StartCoroutine(spawners[i] = CreateEnemy(wave.enemys[i]));
        }

        while (interval < wave.Interval)
        {
            interval = Time.time - startime;
            yield return new WaitForSeconds(1f);
        }

        for (int i = 0; i < wave.enemys.Length; i++)
        {
            // A spawner that has already finished is unaffected; one still waiting or spawning is
            // cut off, and its remaining quantity is never placed.
            StopCoroutine(spawners[i]);
        }

        Debug.Log("End CreateWaveEnemy with interval:" + wave.Interval);

        yield return null;
    }

    private IEnumerator CreateEnemy(Enemy enemy)
    {
        // Each spawner first waits its own starttime, counted from the start of the wave.
        yield return new WaitForSeconds(enemy.starttime);

        // The loop counts down temp's quantity; enemy itself is only read.
        Enemy temp = new Enemy(enemy);
        GameObject go = null;
        Vector3 position = Vector3.zero;
        bool IsTraffic = false;
        EnemyType enemyType = EnemyType.Traffic;

        // An existing recycle bin for this name means the prefab is already registered, so nothing
        // is loaded. Otherwise Ground and Air prefabs load from Prefab/Ground or Prefab/Air and
        // are registered through Utils.CreateTrashManRecycleBin, while traffic takes a random
        // prefab from trafficObjects.
        TrashManRecycleBin rb = TrashMan.recycleBinForGameObjectName(enemy.enemyname);
        if (rb == null)
        {
            if (enemy.enemyType == EnemyType.Ground)
            {
                go = Resources.Load<GameObject>("Prefab/Ground/" + enemy.enemyname);
                enemyType = EnemyType.Ground;
            }
            else if (enemy.enemyType == EnemyType.Air)
            {
                go = Resources.Load<GameObject>("Prefab/Air/" + enemy.enemyname);
                enemyType = EnemyType.Air;
            }
            else
            {
                IsTraffic = true;
                go = this.trafficObjects[UnityEngine.Random.Range(0, this.trafficObjects.Length)];
            }
            if (go != null && enemy.enemyType != EnemyType.Traffic)
            {
                Utils.CreateTrashManRecycleBin(go, 3);
            }
        }

        // Replaces the type chosen above, so the controller always gets the entry's own enemyType.
        enemyType = enemy.enemyType;
        // Runs until every unit of quantity has been placed or the game leaves RUN.
        while (temp.quantity > 0 && APIConsts.gamestatus == (int)GameState.RUN)
		{
            position = Vector3.zero;
			if (enemy.enemyType == EnemyType.Air)
			{
                // Air enemies use air points, and every other type uses ground points; each taken
                // slot gets its own release coroutine.
                int pos = getAirSlotFree();
				if (pos >= 0)
				{
                    position = AirStartPoint[pos].transform.position;
                    IsAirSlotFree[pos] = false;
					StartCoroutine(this.ReleaseAirSlot(pos));
				}
			}
			else
			{
                int pos = getGroundSlotFree();
				if (pos >= 0)
				{
                    position = GroundStartPoint[pos].transform.position;
                    IsGroundSlotFree[pos] = false;
					StartCoroutine(this.ReleaseGroundSlot(pos));
				}
			}

			// Vector3.zero means no free slot was found, so a start point lying exactly at the
			// world origin counts as none.
			if (!(position == Vector3.zero))
			{
                GameObject newEnemy = null;

				// Traffic is instantiated directly and never stored in enemys; the other types
				// come from TrashMan.
				if (enemy.enemyType == EnemyType.Traffic)
				{
                    newEnemy = (GameObject)Instantiate(go, position, Quaternion.identity);
				}
				else
				{
                    newEnemy = TrashMan.spawn(enemy.enemyname, position, Quaternion.identity);
				}
				newEnemy.transform.SetParent(this.transform);
				// Turning 180° about y makes the model face -z, the world direction the movement
				// scripts translate toward.
				newEnemy.transform.rotation=Quaternion.Euler(0f,180f,0f);
				newEnemy.transform.position = position;
                // The name is location, then object name, then remaining count: location L1,
                // object Tank and quantity 3 give L1Tank3. This string is the enemys key.
                newEnemy.name = currentLevel.location + newEnemy.name + temp.quantity;
                temp.quantity--;
                EnemyController objEnemy = newEnemy.GetComponent<EnemyController>();
                if (objEnemy == null)
                {
                    objEnemy = newEnemy.GetComponentInChildren<EnemyController>();
                }
                // Armor from the entry becomes starting health, and Init runs only after health
                // and type are set.
                objEnemy.health = enemy.armor;
                objEnemy.enemyType = enemyType;
                objEnemy.Init();
                if (!IsTraffic)
                {
                    enemys.Add(newEnemy.name, newEnemy);
                }
				// delaytime is the gap between consecutive spawns of this entry.
				yield return new WaitForSeconds(enemy.delaytime);

            }
			else
			{

				// No free slot: try again in one second without using up quantity.
				yield return new WaitForSeconds(1f);
			}
		}
		Resources.UnloadUnusedAssets();
		yield return null;
        yield break;
     }


	/// <summary>
	/// Plays every wave of every level in playerInfo.singlelevel, then starts over from the first
	/// level while gamestatus is RUN.
	/// </summary>
	private IEnumerator CreateCampaignModeEnemy()
	{
		yield return new WaitForSeconds(0.5f);
		while (APIConsts.gamestatus == (int)GameState.RUN)
		{		
            Level itemlevel = null;
            // Unlike endless mode, there is no background change and no waveDelayTime pause
            // between levels.
            for (int i = 0; i < playerInfo.singlelevel.Length; i++)
            {
                itemlevel = playerInfo.singlelevel[i];
                currentLevel = itemlevel;
                for (int j = 0; j < itemlevel.waves.Length; j++)
                {
                    Wave currentwave = itemlevel.waves[j];
                    yield return StartCoroutine(CreateWaveEnemy(currentwave));
                }
            }
		}
		yield break;
	}

    /// <summary>
    /// Picks any ground or air point at random regardless of slot state; with the default argument
    /// it picks an air point.
    /// </summary>
    private Vector3 RandomStartPoint(bool IsGround=false)
	{
		Vector3 result = Vector3.zero;
        if (IsGround)
        {
            result = this.GroundStartPoint[UnityEngine.Random.Range(0, this.GroundStartPoint.Length)].transform.position;
        }
		else
		{
         
            result = this.AirStartPoint[UnityEngine.Random.Range(0, this.AirStartPoint.Length)].transform.position;
      
		}
		return result;
	}

    /// <summary>
    /// Gathers the indices of free ground slots and returns one at random, or -1 when all are
    /// taken; slots [true, false, true] give 0 or 2.
    /// </summary>
    private int getGroundSlotFree()
    {
        int index = -1;
        lock (this.objLock)
        {
            ArrayList arr = new ArrayList();
            for (int i = 0; i < this.IsGroundSlotFree.Length; i++)
            {
                if (IsGroundSlotFree[i])
                {
                    arr.Add(i);
                }
            }

            if (arr.Count > 0)
                index = (int)arr[Random.Range(0, arr.Count)];
        }
        return index;
    }

    /// <summary>
    /// Makes the same choice over IsAirSlotFree, without taking objLock.
    /// </summary>
    private int getAirSlotFree()
    {
        ArrayList arr = new ArrayList();
        for (int i = 0; i < this.IsAirSlotFree.Length; i++)
        {
            if (IsAirSlotFree[i])
            {
                arr.Add(i);
            }
        }

        if (arr.Count > 0)
            return (int)arr[Random.Range(0, arr.Count)];

        return -1;
    }

    /// <summary>
    /// Frees the slot after the delay, wherever the spawned enemy has moved by then.
    /// </summary>
    private IEnumerator ReleaseGroundSlot(int index)
	{
		yield return new WaitForSeconds(ReleaseSlotFreeInSecon);
		this.IsGroundSlotFree[index] = true;
		yield break;
	}

	private IEnumerator ReleaseAirSlot(int index)
	{
		yield return new WaitForSeconds(ReleaseSlotFreeInSecon);
		this.IsAirSlotFree[index] = true;
		yield break;
	}

    /// <summary>
    /// Looks on the object first, then in its children; a null object gives null.
    /// </summary>
    public EnemyController GetEnemy(GameObject objEnemy)
    {
        if (objEnemy != null)
        {
            EnemyController controller = objEnemy.GetComponent<EnemyController>();
            if (controller == null)
            {
                controller = objEnemy.GetComponentInChildren<EnemyController>();
            }
            return controller;
        }
        return null;
    }

    /// <summary>
    /// Each active EnemyController under this object, which holds every spawn, receives
    /// ChangeHealth with -1000000, and SendMessageUpwards also delivers it to each ancestor. enemys
    /// is then emptied without despawning anything.
    /// </summary>
    public void OnNukeBomb()
	{
		float damage = -1000000f;
		EnemyController[] componentsInChildren = base.GetComponentsInChildren<EnemyController>();
		foreach (EnemyController enemyController in componentsInChildren)
		{
			enemyController.SendMessageUpwards("ChangeHealth", damage, SendMessageOptions.DontRequireReceiver);
		}
        enemys.Clear();
	}
}
