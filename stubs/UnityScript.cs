// Stands in for the Unity engine's UnityScript runtime: the dynamic Array.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();

		public void Add(object value) { items.Add(value); }
		public void Clear() { items.Clear(); }
		public int Count { get { return items.Count; } }
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
	}
}
