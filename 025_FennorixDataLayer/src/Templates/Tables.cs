namespace Fennorix.DataLayer.Templates
{
    /// <summary>
    /// The tables of the product's schema that the SQL Server template adapters name.
    /// </summary>
    internal static class Tables
    {
        public const string TemplateStepClass = "template_step_class";

        public const string TemplateStep = "template_step";

        /// <summary>
        /// The flow steps, each with the template step (its definition) it runs.
        /// </summary>
        public const string FlowStepDefinitionStep = "flow_step JOIN template_step definition ON definition.id = flow_step.template_step_id";
    }
}
