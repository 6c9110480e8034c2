/*
 * Wraps a non-generic ArrayList so that indexing, counting, membership checks, adding, removing
 * and clearing each run under one private lock, which lets several threads share the list. Each
 * call takes the lock separately, so a Contains check followed by a separate Add is not atomic as
 * a pair.
 */
using System;
using System.Collections;

public class ConcurrentArrayList : IEnumerable
{
    private ArrayList array;
    private readonly object syncLock = new object();

    public ConcurrentArrayList()
    {
		array = new ArrayList();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return array.GetEnumerator();
    }

    /// <summary>
    /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from the ArrayList, and the
    /// lock statement still releases the lock.
    /// </summary>
    public object this[int index]
    {
        get
        {
            lock (syncLock)
            {
				return array[index];
            }
        }

        set
        {
            lock (syncLock)
            {
				array[index] = value;
            }
        }
    }

    public int Count
    {
        get
        {
            lock (syncLock)
            {
				return array.Count;
            }
        }
    }

    public bool Contains(object item)
    {
        lock (syncLock)
        {
			return array.Contains(item);
        }
    }

    public void Add(object o)
    {
        lock (syncLock)
        {
			array.Add(o);
        }
    }

    public void Remove(object o)
    {
        lock (syncLock)
        {
			array.Remove(o);
        }
    }

	public void Clear()
	{
		lock (syncLock)
		{
			array.Clear();
		}
	}
}
