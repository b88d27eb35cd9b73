using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace MsFirmwareUpdater.Ports
{
	public class ResponseException : Exception
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ResponseException(StatusCode statusCode)
		{
			this.statusCode = statusCode;
			// Logs the code and its message at construction, in debug builds only.
			Debug.WriteLine(string.Format("[{0}] {1}", this.StatusCode, this.Message));
		}

		public StatusCode StatusCode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.statusCode;
			}
		}

		public override string Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				switch (this.StatusCode)
				{
				case StatusCode.E1:
					return "External memory error";
				case StatusCode.E2:
					return "";
				case StatusCode.E3:
					return "MD410 FLI - Operating system error";
				case StatusCode.E4:
					return "MD410 FLI - Memory addressing error";
				case StatusCode.E7:
					return "";
				}
				return "Unknown memory error";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void Check(string result)
		{
			// Any reply containing "TEST" is accepted without further checks.
			if (result.Contains("TEST"))
			{
				return;
			}
			StatusCode statusCode;
			// Tries the whole reply as a code name, then only its last two characters, so "xxE3"
			// maps to E3. Only names count, so a reply ending in digits such as "12" or "00" is Unknown.
			if ((Enum.IsDefined(typeof(StatusCode), result) && Enum.TryParse<StatusCode>(result, out statusCode)) || (result.Length >= 2 && Enum.IsDefined(typeof(StatusCode), result.Remove(0, result.Length - 2)) && Enum.TryParse<StatusCode>(result.Remove(0, result.Length - 2), out statusCode)))
			{
				switch (statusCode)
				{
				case StatusCode.OK:
					return;
				case StatusCode.E1:
					throw new ResponseException(StatusCode.E1);
				case StatusCode.E2:
					throw new ResponseException(StatusCode.E2);
				case StatusCode.E3:
					throw new ResponseException(StatusCode.E3);
				case StatusCode.E4:
					throw new ResponseException(StatusCode.E4);
				case StatusCode.E7:
					throw new ResponseException(StatusCode.E7);
				}
				// Unknown, the only name with no case here, is accepted silently.
				return;
			}
			// Replies matching no code, in full or in their last two characters, are reported as
			// Unknown.
			throw new ResponseException(StatusCode.Unknown);
		}

		private StatusCode statusCode;
	}
}
