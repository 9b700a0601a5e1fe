/*
 * Where a parameter mapping takes its value; Literal is default 0.
 */
namespace Fennorix.Common;

public enum ParameterMappingSourceType
{
    Literal,
    Data,
    TemplateParameter,
    Dictionary
}
