// Stand-in for the program's hidden string table, which is not part of this source and is not
// decoded here: every lookup throws, so JsonHelper's lookups fail when they are reached.
using System;
using System.Runtime.CompilerServices;

namespace TextResources
{
	internal static class StringTable
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string FQUbhCOZoZ(int id)
		{
			throw new NotSupportedException("The hidden string table is not part of this build.");
		}
	}
}
