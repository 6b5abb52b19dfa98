/*
 * Stash sections as flags that combine with bitwise OR.
 */
using System;

namespace Renlevan {
	[Flags]
	public enum StashDepartment {
		Boosters = 0x01,
		Extras = 0x02,
		Fruit = 0x04,
		/// <summary>
		/// All sets every bit in the low byte.
		/// </summary>
		All = 0xFF
	};
}
