/*
 * Type helpers: a boxed numeric-type check and a conversion that leaves values of the target type
 * unchanged.
 */
using System;
using UnityEngine;

namespace Pelrano
{
	public static class ExtObject
	{
		public static bool IsNumeric(this System.Object value)
		{
			if (value is bool) return false;
			return value is sbyte || value is byte ||
			       value is short || value is ushort ||
			       value is int || value is uint ||
			       value is long || value is ulong ||
			       value is float || value is double || value is decimal;
		}
		
		public static object Cast(this Type type, object data)
		{
			// Convert.ChangeType throws when the conversion is impossible, for example when data
			// does not implement IConvertible.
			return type.IsInstanceOfType(data) ? data : Convert.ChangeType(data, type);
		}
	}
}
