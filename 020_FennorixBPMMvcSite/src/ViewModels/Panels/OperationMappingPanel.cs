/*
 * Builds a one-column form for mapping operations to component classes. It has a class combo
 * listing every class's OperationName and a method combo listing only the first class's methods.
 * It also has add/remove buttons, back/next buttons, and a hidden field holding the whole class
 * list serialized. With no classes, the constructor returns before setting the panel type or
 * adding anything, so the panel stays empty.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;

using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;

using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	public class OperationMappingPanel : SimpleFormModel
	{
		public OperationMappingPanel(OperationsMappingViewModel viewModel)
		{
			// Besides handling the empty case, this guard keeps First() below from throwing on an
			// empty list.
			if(!viewModel.ComponentClasses.Any())
			{
				return;
			}

			PanelType = PanelType.OneColumn;
			Groups.Add("operationMapping", new(0, "operationMapping", "") );

			AddProperty(PropertiesHelper.CreateComboBoxProperty("CurrentComponentClass", $"{Resources.ComponentClasses}:",
				"operationMapping", GetSelectComponentClasses(viewModel.ComponentClasses), 0, ItemScope.Design));
			// Only the first class in the list supplies these method names.
			AddProperty(PropertiesHelper.CreateComboBoxProperty("CurrentMethhod", $"{Resources.MethodsAvailable}:",
				"operationMapping", GetSelectComponentMethods(viewModel.ComponentClasses.First()), 0, ItemScope.Design));

			// Order continues from 6: tools get 6, back/next buttons 7 and the hidden field 8, all
			// after the two combos at order 0.
			var i = 6;
			AddTools(i++);
			AddConfirmationEvents(i++);

			// Holds every class with its methods, so data for classes other than the first, which
			// the method combo leaves out, still reaches the page.
			AddProperty(PropertiesHelper.CreateHiddenProperty("ComponentClasses", "operationMapping", i++, viewModel.ComponentClasses.SerializeObjectWithoutCamel().ToString()));
		}

		private List<SelectListItem> GetSelectComponentMethods(ComponentClassViewModel componentClasse)
		{
			return componentClasse.Methods.Select(n => new SelectListItem()
			{
				Text = n.Name,
				Value = n.Name
			}).ToList();
		}

		private List<SelectListItem> GetSelectComponentClasses(List<ComponentClassViewModel> componentClasses)
		{
			return componentClasses.Select(c => new SelectListItem()
			{
				Text = c.OperationName,
				Value = c.OperationName
			}).ToList();
		}

		private void AddTools(int i)
		{
			var propertyButtons = new List<CommandButtonItem>
			{
				new() { Class = "fal fa-plus", Text = string.Empty, Title = Resources.AddMethod, Id = "addComponentClass"},
				new() { Class = "fa fa-minus", Text = string.Empty, Title = Resources.Delete, Id = "removeComponentClass" }
			};

			var buttons = PropertiesHelper.CreateButtonProperty("ComponentClassTools", string.Empty, "operationMapping",
				propertyButtons, i, ItemScope.Design, ihtmlAttributes: "col-12", keepActiveButtons: KeepActiveButtons.Never);
			// These Bootstrap classes lay the buttons out as a right-aligned flex row with a
			// bottom margin.
			buttons.ContainerCssClasses = "d-flex justify-content-end mb-2";
			AddProperty(buttons);
		}

		private void AddConfirmationEvents(int i)
		{
			var buttons = new List<CommandButtonItem>
		   {
			   new() { Class = "fa fa-caret-left", Text = string.Empty, Title = Resources.Back, Id = "componentClassFormPrevious"},
			   new() { Class = "fa fa-caret-right", Text = string.Empty, Title = Resources.Next, Id = "componentClassFormNext"}
		   };

			var buttonsAction = PropertiesHelper.CreateButtonProperty("confirmationCompleteHandler", string.Empty, "operationMapping",
				buttons, i, ItemScope.Design, ihtmlAttributes: "col-12", keepActiveButtons: KeepActiveButtons.Never);
			buttonsAction.ContainerCssClasses = "d-flex justify-content-end mb-2";
			AddProperty(buttonsAction);
		}
	}
}
