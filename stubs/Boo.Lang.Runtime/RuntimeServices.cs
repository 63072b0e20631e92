// Stand-in for the UnityScript runtime (Boo.Lang.Runtime.RuntimeServices): the conversions that the
// scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// null stays null, a value of that type is returned as it is, else it is converted.
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, toType);
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			return Equals(lhs, rhs);
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value);
		}
	}
}
