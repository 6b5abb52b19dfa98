/*
 * Generic enum helpers that reject a non-enum T with InvalidOperationException: GetValues reflects
 * over the enum's literal fields, and HasFlag compares bits after widening both values to ulong.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlatformSupport
{
	public static class EnumHelper
	{
		public static IEnumerable<T> GetValues<T>()
		{
			if (!typeof(T).IsEnum)
			{
				throw new InvalidOperationException("Type must be enumeration type.");
			}
			return typeof(T).GetFields().
                Where(field => field.IsLiteral && !string.IsNullOrEmpty(field.Name)).
				Select(field => (T)field.GetValue(null));
		}

		public static bool HasFlag<T>(T flags, T flag)
		{
			if (!typeof(T).IsEnum)
			{
				throw new InvalidOperationException("Type must be enumeration type.");
			}
			ulong num = Convert.ToUInt64(flags);
			ulong num2 = Convert.ToUInt64(flag);
			// Every bit of flag must be set in flags: flags 6 with flag 2 gives 6&2=2, so true;
			// flag 10 gives 6&10=2, so false.
			return ((num & num2) == num2);
		}
    }
}
