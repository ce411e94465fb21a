// Stands in for Prime31's Utils (the plug-ins' helpers): logObject writes an object to the log.
using System.Collections;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			IEnumerable list = obj as IEnumerable;

			if (list != null && !(obj is string))
			{
				foreach (object item in list)
				{
					Debug.Log(item);
				}
			}
			else
			{
				Debug.Log(obj);
			}
		}
	}
}
