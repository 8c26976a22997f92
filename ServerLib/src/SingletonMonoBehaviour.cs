/*
 * Generic base that hands out one scene instance of T. The instance is found lazily by searching
 * loaded objects and cached in a static field kept separately for each T. Once any object of this
 * type is destroyed, a static flag makes Instance return null for the rest of the run instead of
 * searching again.
 */
using System;
using UnityEngine;

public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	private static bool is_destroyed;

	private static T instance;

	private static object lock_obj = new object();

	public static T Instance
	{
		get
		{
			if (SingletonMonoBehaviour<T>.is_destroyed)
			{
				Dbg.logWarning("[Singleton] Instance '{0}' already destroyed on application quit. Won't create again - returning null.", typeof(T));
				return null;
			}
			T result;
			lock (SingletonMonoBehaviour<T>.lock_obj)
			{
				if (SingletonMonoBehaviour<T>.instance == null)
				{
					SingletonMonoBehaviour<T>.instance = (T)UnityEngine.Object.FindObjectOfType(typeof(T));
					// When more than one T exists it logs an error but still returns the first one
					// found, which stays cached.
					if (UnityEngine.Object.FindObjectsOfType(typeof(T)).Length > 1)
					{
						Dbg.logErr("[Singleton] Something went really wrong - there should never be more than 1 singleton! Reopening the scene might fix it.");
						result = SingletonMonoBehaviour<T>.instance;
						return result;
					}
				}
				result = SingletonMonoBehaviour<T>.instance;
			}
			return result;
		}
	}

	private void OnDestroy()
	{
		SingletonMonoBehaviour<T>.is_destroyed = true;
	}
}
