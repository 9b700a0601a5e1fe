/// <summary>
/// Stand-in for the absent helper that hides this assembly's strings: it returns a neutral token
/// made from its argument and decodes nothing.
/// </summary>
internal static class __Obfuscation_71310c199e2749aeaf1af6da72362f45
{
	internal static string at(int n)
	{
		return "#" + n;
	}
}
