/*
 * A named string value with a separate enabled flag, which starts false and changes only through
 * SetEnabled; ToBytes gives the value as ASCII bytes.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace NameValueStore
{
	internal class NameValuePair
	{
		public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		public string Value { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool enabled;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsEnabled()
		{
			return this.enabled;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetEnabled(bool value)
		{
			this.enabled = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public byte[] ToBytes()
		{
			// Characters outside ASCII are encoded as '?', so "é" becomes one 0x3F byte; a null
			// Value throws.
			return System.Text.Encoding.ASCII.GetBytes(this.Value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public NameValuePair()
		{
			this.enabled = false;
		}
	}
}
