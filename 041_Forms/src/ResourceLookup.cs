/// <summary>
/// Stand-in for the absent helper that hides this assembly's strings (control names, resource keys
/// and expressions): it returns the neutral token "#" + its argument and decodes nothing.
/// </summary>
internal static class ResourceLookup
{
    internal static string Get(int n)
    {
        return "#" + n;
    }

    internal static string GetString(int n)
    {
        return "#" + n;
    }

    internal static string an(int n)
    {
        return "#" + n;
    }
}
