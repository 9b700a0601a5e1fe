namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// How a panel is shown.
    /// </summary>
    public enum PanelType
    {
        /// <summary>
        /// Written by name through JsonHelper; renaming a member changes what scripts receive.
        /// </summary>
        PropertiesWithSave,
        Modal,
        OneColumn,
        TwoColumns,
        Accordion,
        ShellView,
        DialogFlow,
        Embedded,
        Primary,
        Simple,
        LeftCenter,
        Form,
        Properties,
        Right,
        Custom,
        CustomData,
        Default,
        GenericData,
        Site
    }
}
