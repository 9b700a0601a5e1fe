/// <summary>
/// Stand-in for the absent helper that hides this assembly's strings: it returns a neutral token
/// made from its argument and decodes nothing.
/// </summary>
internal static class a
{
	internal static string ap(int n)
	{
		return "#" + n;
	}
}
