/// <summary>
/// Stand-in for the resources that hide the setup's strings (registry keys, ADSI paths and property
/// names, messages): each member returns the neutral token "#" + its name and decodes nothing.
/// </summary>
internal sealed partial class LocalizedStrings
{
    internal static string b => "#b";
    internal static string c => "#c";
    internal static string d => "#d";
    internal static string e => "#e";
    internal static string k => "#k";
    internal static string l => "#l";
    internal static string o => "#o";
    internal static string p => "#p";
    internal static string q => "#q";
    internal static string r => "#r";
    internal static string s => "#s";
    internal static string t => "#t";
    internal static string u => "#u";
    internal static string v => "#v";
    internal static string w => "#w";
    internal static string x => "#x";
    internal static string y => "#y";
    internal static string aaf => "#aaf";
    internal static string aae => "#aae";
    internal static string aav => "#aav";
    internal static string aco => "#aco";
    internal static string act => "#act";
    internal static string adp => "#adp";
    internal static string af => "#af";
    internal static string ai => "#ai";
    internal static string al => "#al";
    internal static string ana => "#ana";
    internal static string ek => "#ek";
}
