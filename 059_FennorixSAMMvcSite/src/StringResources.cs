/// <summary>
/// Stand-in for the absent helper that hides this site's strings (bundle names and paths, view
/// names): it returns a neutral token made from its argument and decodes nothing.
/// </summary>
internal static class StringResources
{
    internal static string LookupString(int n)
    {
        return "#" + n;
    }
}
