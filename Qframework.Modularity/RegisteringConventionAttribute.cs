namespace Qframework.Modularity;

/// <summary>
/// The name suffix ("AppService", "Manager") of the types a module registers by convention.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RegisteringConventionAttribute : Attribute
{
    public RegisteringConventionAttribute(string suffix)
    {
        Suffix = suffix;
    }

    public string Suffix { get; }
}
