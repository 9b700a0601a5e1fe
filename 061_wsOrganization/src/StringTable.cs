using System.Collections.Generic;

internal static class StringTable
{
	private static System.IO.BinaryReader reader;

	private static byte[] buffer;

	private static short shortKey;

	private static int intKey;

	private static byte[] keyBytes;

	private static int position;

	/// <summary>
	/// Capacity 159 only presizes the cache; more entries can still be added.
	/// </summary>
	private static readonly Dictionary<int, string> cache = new Dictionary<int, string>(159);
}
