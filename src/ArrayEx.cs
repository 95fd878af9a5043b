/*
 * Array helpers that tolerate null arrays and out-of-range indexes. Reads fall back to a default
 * value or a new T. Writes grow the array to fit the index, copy the old items over and can fill
 * empty slots with new instances. Set relies on IncreseLenght, which relies on MergeArray and
 * Initalize.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static class ArrayEx
{
	public  static T Get<T>(this T[] source, int index) where T: new ()
	{
		if (source == null)
		{
			// For reference types default(T) is null, so a fresh T is built; for value types the
			// zero value is returned.
			return default(T) == null ? new T() : default(T);
		}
		
		if (index >= source.Length) 
		{
			return default(T) == null ? new T() : default(T);
		}
		
		return source[index];
	}
	
	public static T Get<T>(ref T[] source, int index, bool setNull = true, bool initilize = true) where T: new ()
	{
		if (setNull) Set(ref source, index, default(T) == null ? new T() : default(T),initilize);
		return Get(source, index);	
	}
	
	public  static void IncreseLenght<T>(ref T[] target, int index, bool initialize = true) where T: new ()
	{
		if (index < 0) return;
		
		if (target == null) target = new T[index + 1];
		
		if(index >= target.Length) 
		{
			// Example: a length of 3 and an index of 5 give a new array of 6, with the 3 old items
			// at the front.
			T[] temp = new T[index+1];
			MergeArray(ref temp, target);
			target = temp;
		}
		
		if (initialize) Initalize(ref target);
	}

	public static void Initalize<T>(ref T[] target) where T: new ()
	{
		if (target == null) target = new T[0];
		
		for (int i = 0; i < target.Length; i++) 
		{
			if (target[i] == null)
			{
				target[i] = default(T) == null ? new T() : default(T);
			}
		}
	}
	
	public static void Set<T>(ref T[] target, int index, [Optional] T obj, bool initialize = true) where T: new ()
	{
		if (index < 0) return;

		IncreseLenght(ref target, index, initialize);
		
		if ( obj == null ) 
		{
			obj = default(T) == null ? new T() : default(T);
		}
		
		target[index] = obj;
	}

	public static void MergeArray<T>(ref T[] target, T[] source) where T: new ()
	{
		if (target == null) target = new T[0];
		
		if (source != null)
		{		
			if (target.Length >= source.Length)
			{
				// CopyTo keeps the length of target and places source at its start; a longer
				// source replaces target with its own copy.
				source.CopyTo(target,0);
			}
			else
			{
				target = (T[])source.Clone();
			}
		}
	}
	
	public static int FindIndex<T>(this T[] items, System.Func<T,bool> predicate)
	{
		if (items == null)
		{
			return -1;
		}
		
		if (predicate == null)
		{
			return -1;
		}
		
		int index = -1;
		
		if (items.Length > 0)
		{		
			foreach (T item in items)
			{ 
				// index is advanced before the test, so the first item reports 0.
				index++;
				if (predicate(item)) 
				{
					return index;
				} 
			}
		}
		
		return -1;
	}
}
