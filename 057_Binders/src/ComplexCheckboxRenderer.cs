/*
 * Renders a complex checkbox by copying a GARVAVIK checkbox model into the framework's
 * ComplexCheckboxModel and passing it to the framework's QComplexCheckbox helper. The caller's
 * naming suffix, tab order, property lists and attributes go along with it unchanged.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.GARVAVIK.Mvc.MvcHelpers;
using Fennorix.GARVAVIK.Mvc.Models.Components;
using Qframework.Web.Mvc.Helpers;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

internal sealed class ComplexCheckboxRenderer
{
	/// <summary>
	/// Both the tabOrder argument and the model's own TabOrder reach the helper, as do
	/// htmlAttributes and the model's HtmlAttributes; which one takes effect is up to
	/// QComplexCheckbox.
	/// </summary>
	public static MvcHtmlString RenderComplexCheckbox(HtmlHelper Html, SimpleInteractionItemModel model, string uniqueControlNameSuffix, int tabOrder, List<KeyValuePair<string, string>> propertyList, List<SelectListItem> propertyValueList, IDictionary<string, object> htmlAttributes)
	{
		// The model must be an GARVAVIKComplexCheckboxModel; any other type makes obj null, and the
		// first property read throws NullReferenceException.
		GARVAVIKComplexCheckboxModel obj = model as GARVAVIKComplexCheckboxModel;
		// The copy goes field by field, so a source property missing from this list is dropped.
		// ExtendedControlType is always set to ComplexCheckbox, whatever the source holds, and
		// every call passes the same QOMMControl value as the last argument.
		return Html.QComplexCheckbox(new ComplexCheckboxModel
		{
			AddAllowed = obj.AddAllowed,
			ConfigurationPath = obj.ConfigurationPath,
			ControlType = obj.ControlType,
			ConfigurationXml = obj.ConfigurationXml,
			CustomGetValue = obj.CustomGetValue,
			CustomSetValue = obj.CustomSetValue,
			DataType = obj.DataType,
			DefaultValue = obj.DefaultValue,
			Dependencies = obj.Dependencies,
			ExtendedControlType = ExtendedControlType.ComplexCheckbox,
			GroupName = obj.GroupName,
			HtmlAttributes = obj.HtmlAttributes,
			IsEditable = obj.IsEditable,
			IsMultivalued = obj.IsMultivalued,
			Label = obj.Label,
			ListOptions = obj.ListOptions,
			MaxInstances = obj.MaxInstances,
			MinInstances = obj.MinInstances,
			Name = obj.Name,
			RemoveAllowed = obj.RemoveAllowed,
			RemoveIfNull = obj.RemoveIfNull,
			RenderLabel = obj.RenderLabel,
			Scope = obj.Scope,
			ShowInRightPanel = obj.ShowInRightPanel,
			TabOrder = obj.TabOrder,
			ToolTip = obj.ToolTip,
			UpdateItemDependenciesHandler = obj.UpdateItemDependenciesHandler,
			Value = obj.Value,
			Values = obj.Values,
			BlocksOnCheck = obj.BlocksOnCheck,
			BlocksOnUnCheck = obj.BlocksOnUnCheck,
			ShowBlockedSubComponentReadOnly = obj.ShowBlockedSubComponentReadOnly,
			Subcomponent = obj.Subcomponent
		}, uniqueControlNameSuffix, tabOrder, propertyList, propertyValueList, htmlAttributes, FennorixGARVAVIKExtensions.QOMMControl);
	}
}
