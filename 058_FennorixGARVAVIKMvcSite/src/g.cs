/// <summary>
/// Stand-in for the absent helper that hides this site's strings: it returns a neutral token made
/// from its argument and decodes nothing.
/// </summary>
internal static class g
{
    internal static string fi(int n)
    {
        return "#" + n;
    }
}
