/*
 * Kinds of package operation; values follow declaration order, so Data is 0.
 */
namespace Fennorix.Common;

public enum PackageOperationType
{
    Data,
    Role,
    Domain,
    TemplateParameter,
    EventHandler,
    Worklet,
    Stage,
    CustomForm,
    Validation,
    Integration,
    Bot,
    Step,
    Graph,
    TemplateData,
    TemplateRoles,
    DataDomains
}
