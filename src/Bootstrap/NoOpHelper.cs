/*
 * Declares an empty method that the JIT is told never to inline.
 */
using System.Runtime.CompilerServices;
namespace Bootstrap
{
	internal class NoOpHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DoNothing()
		{
		}
	}
}
