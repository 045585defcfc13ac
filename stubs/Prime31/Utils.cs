// Stand-in for the Prime31 plugins' helper: logs an object, a list item by item.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {

	public static class Utils {

		public static void logObject (object obj)
		{
			IEnumerable list = obj as IEnumerable;
			if (list == null || obj is string) {
				Debug.Log (obj);
				return;
			}
			List<string> items = new List<string> ();
			foreach (object o in list)
				items.Add (o + "");
			Debug.Log ("[" + string.Join (", ", items.ToArray ()) + "]");
		}
	}
}
