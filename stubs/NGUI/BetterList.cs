// Stand-in for NGUI's BetterList<T>: a list whose backing array (buffer) and used length (size) are public.
using System;
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer = new T[0];
	public int size;

	public T this[int i]
	{
		get { return buffer[i]; }
		set { buffer[i] = value; }
	}

	public void Add(T item)
	{
		if (size == buffer.Length) Array.Resize(ref buffer, Math.Max(8, size * 2));
		buffer[size++] = item;
	}

	public bool Contains(T item) => IndexOf(item) >= 0;
	public int IndexOf(T item) => Array.IndexOf(buffer, item, 0, size);

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	/// <summary>
	/// This stub has no range check, so a bad index still drops size, unlike NGUI, where RemoveAt
	/// then does nothing.
	/// </summary>
	public void RemoveAt(int index)
	{
		size--;
		Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	public T Pop()
	{
		if (size == 0) return default(T);
		T item = buffer[--size];
		buffer[size] = default(T);
		return item;
	}

	public void Clear() => size = 0;

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; i++) yield return buffer[i];
	}

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
