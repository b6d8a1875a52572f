// Stand-in for the UnityScript / Boo runtime the game's converted scripts use: the dynamic Array, parseFloat, Boo's Hash and RuntimeServices.Coerce.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityScript.Lang
{
	/// <summary>
	/// UnityScript's growable, untyped list. Holds any objects; foreach walks them in order.
	/// </summary>
	public class Array : CollectionBase
	{
		public Array()
		{
		}

		public void Add(object value)
		{
			List.Add(value);
		}

		public int length
		{
			get { return Count; }
		}

		public object this[int index]
		{
			get { return List[index]; }
			set { List[index] = value; }
		}
	}

	public class UnityBuiltins
	{
		public static float parseFloat(float value)
		{
			return value;
		}
	}
}

// The namespace Boo itself holds no types of its own: it exists because Boo.Lang below is declared
// inside it, which is all the game's `using Boo;` needs.
namespace Boo.Lang
{
	/// <summary>
	/// Boo's hash table: a plain Hashtable.
	/// </summary>
	public class Hash : Hashtable
	{
		public Hash()
		{
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Converts value to toType: kept as is when it already is one, else through IConvertible
		/// (invariant culture), enums, or a conversion operator declared on either type. Throws
		/// InvalidCastException when no conversion exists.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (toType == null) throw new ArgumentNullException("toType");
			if (value == null)
			{
				if (toType.IsValueType && Nullable.GetUnderlyingType(toType) == null)
					throw new InvalidCastException("Cannot convert null to " + toType.FullName);
				return null;
			}
			if (toType.IsInstanceOfType(value)) return value;
			Type target = Nullable.GetUnderlyingType(toType) ?? toType;
			if (target.IsInstanceOfType(value)) return value;
			if (target == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
			if (target.IsEnum)
			{
				if (value is string) return Enum.Parse(target, (string)value, true);
				return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
			}
			MethodInfo op = FindConversion(target, value.GetType(), target) ?? FindConversion(value.GetType(), value.GetType(), target);
			if (op != null) return op.Invoke(null, new object[] { value });
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
				return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot convert " + value.GetType().FullName + " to " + toType.FullName);
		}

		static MethodInfo FindConversion(Type declaring, Type from, Type to)
		{
			foreach (MethodInfo m in declaring.GetMethods(BindingFlags.Public | BindingFlags.Static))
			{
				if (m.Name != "op_Implicit" && m.Name != "op_Explicit") continue;
				if (m.ReturnType != to) continue;
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from)) return m;
			}
			return null;
		}
	}
}
