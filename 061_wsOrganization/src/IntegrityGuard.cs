using System.Reflection;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

internal static partial class IntegrityGuard
{
	private sealed class State
	{
		private int first;

		private int second;
	}

	private sealed class CallerCheck
	{
		/// <summary>
		/// Inlining could change which assembly GetCallingAssembly reports, so this method must
		/// stay a real stack frame.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int Compute()
		{
			// Any caller outside this assembly, or a failed IsValid, gets the fixed fallback
			// instead of the computed value.
			if ((typeof(CallerCheck).Assembly != Assembly.GetCallingAssembly() ||
			     !IntegrityGuard.IsValid()))
				return 0x41F6D5B1;
			return IntegrityGuard.Mixer.Combine(IntegrityGuard.TypeHash(typeof(CallerCheck)),
				IntegrityGuard.Mixer.Fold(IntegrityGuard.Mixer.Blend(IntegrityGuard.TypeHash(typeof(SecondCheck)), IntegrityGuard.TypeHash(typeof(ThirdCheck))),
					IntegrityGuard.Mixer.Fold(IntegrityGuard.TypeHash(typeof(FourthCheck)) ^ 0x7722BD75, IntegrityGuard.SecondCheck.Compute())));
		}
	}

	private static State state = new State();
}
