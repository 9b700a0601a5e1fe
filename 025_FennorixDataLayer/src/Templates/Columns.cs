namespace Fennorix.DataLayer.Templates
{
    /// <summary>
    /// The columns of the product's schema that the SQL Server template adapters name.
    /// </summary>
    internal static class Columns
    {
        public const string TemplateStepClass_Id = "id";

        public const string TemplateStepClass_Tenant_Id = "tenant_id";

        public const string TemplateStepClass_Package_Id = "package_id";

        public const string TemplateStepClass_ClassName = "friendly_name";

        public const string TemplateStepClass_AssemblyName = "assembly_name";

        public const string TemplateStepClass_DesignTypeName = "design_type_name";

        public const string TemplateStep_StepClass_Id = "step_class_id";

        public const string FlowStepDefinitionStep_StepClass_Id = "definition.step_class_id";
    }
}
