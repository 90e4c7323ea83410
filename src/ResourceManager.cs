/*
 * Caches Resources.Load results by path, a null result included, so each path is loaded once and
 * later calls cast the cached object to T.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceManager 
{
	private static Dictionary<string, Object> resourceCache = new Dictionary<string, Object>();

	public static T Load<T> (string path) where T : Object
	{
		Object loadObject = null;
		if (resourceCache.TryGetValue(path, out loadObject))
		{
			return (T)loadObject;
		}
		loadObject = Resources.Load(path);
		resourceCache.Add(path, loadObject);
		return (T)loadObject;
	}
}
