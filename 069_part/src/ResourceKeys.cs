/// <summary>
/// Stand-in for the program's hidden string table: it decodes nothing and gives the neutral token "#n" of each key.
/// The resource base name is such a token, and the resource embedded under it is empty.
/// </summary>
internal static class ResourceKeys
{
    public static string bfa(int key)
    {
        return "#" + key;
    }
}
