namespace Qframework.Modularity;

/// <summary>
/// Names the modules that load before the module it marks.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public class DependsOnAttribute : Attribute
{
    public DependsOnAttribute(params Type[] dependedModuleTypes)
    {
        DependedModuleTypes = dependedModuleTypes;
    }

    public Type[] DependedModuleTypes { get; }
}
