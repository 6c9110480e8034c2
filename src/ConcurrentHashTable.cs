/*
 * Wraps a Hashtable so that each read, write and removal takes the same private lock, giving
 * threads a shared key-value store. GetKeysArray copies the keys into a new array under the lock,
 * so callers can loop over that snapshot while other threads change the table.
 */
using System;
using System.Collections;

public class ConcurrentHashTable : IEnumerable
{
	private Hashtable hash;
	private readonly object syncLock = new object();
	
	public ConcurrentHashTable()
	{
		hash = new Hashtable ();
	}
	
	IEnumerator IEnumerable.GetEnumerator()
	{
		return hash.GetEnumerator();
	}
	
	public object this[object key]
	{
		get
		{
			lock (syncLock)
			{
				return hash [key];
			}
		}
		
		set
		{
			lock (syncLock)
			{
				hash [key] = value;
			}
		}
	}
	
	public int Count
	{
		get
		{
			lock (syncLock)
			{
				return hash.Count;
			}
		}
	}
	
	public bool ContainsKey(object item)
	{
		lock (syncLock)
		{
			return hash.ContainsKey(item);
		}
	}
	
	/// <summary>
	/// Throws ArgumentException for a key that is already present, whereas the indexer setter
	/// overwrites it and the getter returns null for a missing key.
	/// </summary>
	public void Add(object key, object val)
	{
		lock (syncLock)
		{
			hash.Add(key, val);
		}
	}
	
	public void Remove(object key)
	{
		lock (syncLock)
		{
			hash.Remove(key);
		}
	}
	
	public void Clear()
	{
		lock (syncLock)
		{
			hash.Clear();
		}
	}
	
	public object[] GetKeysArray()
	{
		lock (syncLock)
		{
			object[] objArr = new object[hash.Keys.Count];
			hash.Keys.CopyTo(objArr, 0);
			return objArr;
		}
	}
}
