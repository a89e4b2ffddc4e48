// Stand-in for the script runtime of the converted scripts (UnityScript.Lang and Boo.Lang.Runtime):
// the calls that the scripts in src/ make, done with plain .NET reflection and conversion.
using System;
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

		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			return target.GetType().GetMethod(name, args.Select(a => a.GetType()).ToArray()).Invoke(target, args);
		}

		public static IEnumerator GetEnumerator(object obj)
		{
			return ((IEnumerable)obj).GetEnumerator();
		}

		/// <summary>Writes each changed value-type member back to its owner; a reference needs nothing.</summary>
		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes) change.Propagate();
		}

		public abstract class ValueTypeChange
		{
			internal abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target;
			readonly string member;
			readonly object value;

			public MemberValueTypeChange(object target, string member, object value)
			{
				this.target = target;
				this.member = member;
				this.value = value;
			}

			internal override void Propagate()
			{
				if (value != null && value.GetType().IsValueType)
					Boo.Lang.Runtime.RuntimeServices.SetProperty(target, member, value);
			}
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

		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}

		public static bool UnboxBoolean(object value)
		{
			return (bool)value;
		}

		public static object Coerce(object value, Type toType)
		{
			return Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}

		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}

		/// <summary>The one operator the scripts name: op_GreaterThan on two numbers.</summary>
		public static object InvokeBinaryOperator(string operatorName, object lhs, object rhs)
		{
			if (operatorName != "op_GreaterThan") throw new NotSupportedException(operatorName);
			return Convert.ToDouble(lhs, CultureInfo.InvariantCulture) > Convert.ToDouble(rhs, CultureInfo.InvariantCulture);
		}

		/// <summary>Writes a property or a field by name.</summary>
		public static void SetProperty(object target, string name, object value)
		{
			PropertyInfo property = target.GetType().GetProperty(name);
			if (property != null) property.SetValue(target, value);
			else target.GetType().GetField(name).SetValue(target, value);
		}
	}
}
