// Stands in for the Unity engine's UnityScript runtime: the dynamic Array and the enumerator helpers.
using System.Collections;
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

	public class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object obj) { return ((IEnumerable)obj).GetEnumerator(); }
		public static void Update(IEnumerator e, object newValue) {}
	}
}
