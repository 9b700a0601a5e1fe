namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Controls that are not plain inputs; None means the property's ControlType decides.
    /// </summary>
    public enum ExtendedControlType
    {
        None,
        ComplexCheckbox,
        Tree,
        ItemSelector,
        Table,
        Button,
        PropertiesContainer,
        TimeZoneCombobox,
        UserSelect,
        GenericSelector,
        DynamicComboBox,
        DynamicCheckBoxList,
        FileUploader,
        TextBoxButton,
        Label
    }
}
