// Stand-in for the TrashMan object-pool plug-in: a recycle bin per prefab name holds inactive
// copies; spawn reuses one (or makes a new one), despawn deactivates it and puts it back under the
// TrashMan object. Objects that no bin made are destroyed by despawn.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class TrashManRecycleBin
{
	public GameObject prefab;
	public int instancesToPreallocate = 5;
	internal Stack<GameObject> inactive = new Stack<GameObject>();
}

public class TrashMan : MonoBehaviour
{
	public static TrashMan instance;
	Dictionary<string, TrashManRecycleBin> binsByName = new Dictionary<string, TrashManRecycleBin>();
	Dictionary<GameObject, TrashManRecycleBin> binOfObject = new Dictionary<GameObject, TrashManRecycleBin>();

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Registers the bin under its prefab's name and fills it with instancesToPreallocate inactive
	/// copies.
	/// </summary>
	public static void manageRecycleBin(TrashManRecycleBin recycleBin)
	{
		instance.binsByName[recycleBin.prefab.name] = recycleBin;
		for (int i = 0; i < recycleBin.instancesToPreallocate; i++)
			despawn(Create(recycleBin));
	}

	public static TrashManRecycleBin recycleBinForGameObjectName(string gameObjectName)
	{
		TrashManRecycleBin bin;
		instance.binsByName.TryGetValue(gameObjectName, out bin);
		return bin;
	}

	static GameObject Create(TrashManRecycleBin bin)
	{
		GameObject go = Instantiate(bin.prefab);
		instance.binOfObject[go] = bin;
		return go;
	}

	/// <summary>
	/// Returns null when no bin is registered for the name. Copies destroyed meanwhile (for example
	/// with their scene) are skipped.
	/// </summary>
	public static GameObject spawn(string gameObjectName, Vector3 position, Quaternion rotation)
	{
		TrashManRecycleBin bin = recycleBinForGameObjectName(gameObjectName);
		if (bin == null)
		{
			Debug.LogError("TrashMan: no recycle bin for " + gameObjectName);
			return null;
		}
		GameObject go = null;
		while (go == null && bin.inactive.Count > 0)
			go = bin.inactive.Pop();
		if (go == null)
			go = Create(bin);
		go.name = bin.prefab.name;
		go.transform.SetParent(null);
		go.transform.position = position;
		go.transform.rotation = rotation;
		go.SetActive(true);
		return go;
	}

	public static void despawn(GameObject go)
	{
		TrashManRecycleBin bin;
		if (!instance.binOfObject.TryGetValue(go, out bin))
		{
			Destroy(go);
			return;
		}
		if (bin.inactive.Contains(go))
			return;
		go.SetActive(false);
		go.transform.SetParent(instance.transform);
		bin.inactive.Push(go);
	}

	public static void despawnAfterDelay(GameObject go, float delayInSeconds)
	{
		instance.StartCoroutine(instance.DespawnLater(go, delayInSeconds));
	}

	IEnumerator DespawnLater(GameObject go, float delayInSeconds)
	{
		yield return new WaitForSeconds(delayInSeconds);
		if (go != null)
			despawn(go);
	}
}
