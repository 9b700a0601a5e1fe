/*
 * Names three origins for a value: a literal, data, or a template parameter.
 */
namespace Fennorix.Steps.Configuration
{
	public enum SourceType
	{
		Literal,
		Data,
		TemplateParameter
	}
}
