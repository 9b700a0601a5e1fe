/// <summary>
/// Stand-in for the absent helper that hides this program's strings: it returns a neutral token
/// made from its argument and decodes nothing. Files and folders looked up by a token are named
/// by that token.
/// </summary>
internal static class StringTable
{
    internal static string GetString(int n)
    {
        return "#" + n;
    }
}
