// Stand-in for the script runtime of the converted scripts (UnityScript.Lang and Boo.Lang.Runtime):
// the calls that the scripts in src/ make, done with plain .NET reflection and conversion.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityScript.Lang
{
	/// <summary>A list whose indexer grows it when a slot past the end is set.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array(params object[] items)
		{
			this.items.AddRange(items);
		}

		public static explicit operator Array(System.Array items)
		{
			return new Array(items.Cast<object>().ToArray());
		}

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public int length { get { return items.Count; } }

		public void Push(object item)
		{
			items.Add(item);
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}
	}

	public static class UnityRuntimeServices
	{
		/// <summary>Reads a property or a field by name.</summary>
		public static object GetProperty(object target, string name)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			return property != null ? property.GetValue(target) : target.GetType().GetField(name).GetValue(target);
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool ToBool(object value)
		{
			return value is bool ? (bool)value : value != null;
		}
	}
}
