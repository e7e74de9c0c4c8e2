/*
 * Numbers the parser's PJ codes with consecutive ordinals. The number in a name is not its value:
 * PJ3750 is 38 and PJ3800 is 39, and with no PJ4200 member, PJ4300 follows PJ4100 as 43.
 */
using System.Runtime.CompilerServices;
using AlbeTix.Common.Helpers;

namespace BrideTo.Core
{
	internal partial class Parser
	{
		internal enum PN
		{
			/// <summary>
			/// Zero is the default of any unset PN field, so it reads as INVALID rather than as a
			/// real code.
			/// </summary>
			INVALID = 0,
			PJ0100 = 1,
			PJ0200 = 2,
			PJ0300 = 3,
			PJ0400 = 4,
			PJ0500 = 5,
			PJ0600 = 6,
			PJ0700 = 7,
			PJ0800 = 8,
			PJ0900 = 9,
			PJ1000 = 10,
			PJ1100 = 11,
			PJ1200 = 12,
			PJ1300 = 13,
			PJ1400 = 14,
			PJ1500 = 15,
			PJ1600 = 16,
			PJ1700 = 17,
			PJ1800 = 18,
			PJ1900 = 19,
			PJ2000 = 20,
			PJ2100 = 21,
			PJ2200 = 22,
			PJ2300 = 23,
			PJ2400 = 24,
			PJ2500 = 25,
			PJ2600 = 26,
			PJ2700 = 27,
			PJ2800 = 28,
			PJ2900 = 29,
			PJ3000 = 30,
			PJ3100 = 31,
			PJ3200 = 32,
			PJ3300 = 33,
			PJ3400 = 34,
			PJ3500 = 35,
			PJ3600 = 36,
			PJ3700 = 37,
			PJ3750 = 38,
			PJ3800 = 39,
			PJ3900 = 40,
			PJ4000 = 41,
			PJ4100 = 42,
			PJ4300 = 43,
			PJ4400 = 44,
			PJ4500 = 45,
			PJ4600 = 46,
			PJ4700 = 47,
			PJ4800 = 48,
			PJ4900 = 49,
			PJ5000 = 50,
			PJ5100 = 51,
			PJ5200 = 52,
		}
	}
}
