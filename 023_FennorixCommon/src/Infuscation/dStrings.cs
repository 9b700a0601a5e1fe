namespace Fennorix.Common.Infuscation
{
    /// <summary>
    /// Stand-in for the product's hidden-string table: gives the neutral token of each string
    /// number and decodes nothing.
    /// </summary>
    public static class dStrings
    {
        public static string kj(int n)
        {
            return "#" + n;
        }
    }
}
