using System.Collections.Generic;
using UnityEngine;

public static class GMAPool {

	// One pool per prefab: every instance made from it, active or not.
	private static Dictionary<Component, List<Component>> pools = new Dictionary<Component, List<Component>>();

	public static T Create<T>(T prefab) where T : Component {

		if (!pools.ContainsKey(prefab))
			pools[prefab] = new List<Component>();

		T item = (T)pools[prefab].Find(c => !c.gameObject.activeSelf);
		if (item == null) {

			item = Object.Instantiate(prefab);
			pools[prefab].Add(item);
		}
		item.gameObject.SetActive(true);
		return item;
	}
}
