/*
 * Wraps a List<T> so each list member runs under one private lock, letting several threads share
 * it. Each call is atomic alone, but a sequence such as Contains then Add is not, because the lock
 * is released between calls. Enumeration holds the lock until the loop ends.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Zenlelio.WELVIREL.Collections.Specialized
{
  public class SynchronizedList<T> : IList<T>, IReadOnlyList<T>
  {
    private readonly List<T> _InnerList = new List<T>();
    /// <summary>
    /// This is the one lock every member takes, so no two members ever touch the inner list at
    /// once.
    /// </summary>
    private readonly object _SyncRoot = new object();

    public int Count
    {
      get
      {
        lock (_SyncRoot)
        {
          return _InnerList.Count;
        }
      }
    }

    public bool IsReadOnly { get { return false; } }

    public T this[int index]
    {
      get
      {
        lock (_SyncRoot)
        {
          return _InnerList[index];
        }
      }
      set
      {
        lock (_SyncRoot)
        {
          _InnerList[index] = value;
        }
      }
    }

    public void Add(T item)
    {
      lock (_SyncRoot)
      {
        _InnerList.Add(item);
      }
    }

    public bool Remove(T item)
    {
      lock (_SyncRoot)
      {
        return _InnerList.Remove(item);
      }
    }

    public void RemoveAt(int index)
    {
      lock (_SyncRoot)
      {
        _InnerList.RemoveAt(index);
      }
    }

    public void Insert(int index, T item)
    {
      lock (_SyncRoot)
      {
        _InnerList.Insert(index, item);
      }
    }

    public void Clear()
    {
      lock (_SyncRoot)
      {
        _InnerList.Clear();
      }
    }

    public bool Contains(T item)
    {
      lock (_SyncRoot)
      {
        return _InnerList.Contains(item);
      }
    }

    public int IndexOf(T item)
    {
      lock (_SyncRoot)
      {
        return _InnerList.IndexOf(item);
      }
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
      lock (_SyncRoot)
      {
        _InnerList.CopyTo(array, arrayIndex);
      }
    }

    /// <summary>
    /// Forwards to the public indexer, so it takes the same lock.
    /// </summary>
    T IReadOnlyList<T>.this[int index] => this[index];

    /// <summary>
    /// Other threads block until the caller's foreach ends. The same thread can re-enter the lock,
    /// but changing the list mid-loop makes the inner enumerator throw.
    /// </summary>
    public IEnumerator<T> GetEnumerator()
    {
      lock (_SyncRoot)
      {
        foreach (var i in _InnerList)
        {
          yield return i;
        }
      }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
