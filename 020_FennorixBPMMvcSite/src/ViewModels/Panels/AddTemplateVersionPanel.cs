/*
 * Builds the panel for adding a template version on top of the package-adding panel. It offers a
 * combo box of BPMN template version patterns, serialized to JSON for the client, and relabels the
 * parent row as the current template. The base constructor receives the container and parent
 * details. The relabel step expects exactly one "ParentPackage" property, as added by the
 * AddParentPackageProperties override.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Newtonsoft.Json;
	using Fennorix.BPM.Mvc.Models.SolutionTree;
	using Fennorix.BPM.Mvc.Site.Properties;
	using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
	using Qframework.Common;
	using Qframework.Web.Mvc;
	using Qframework.Web.Mvc.Models.CustomProperties;

	public class AddTemplateVersionPanel : AddPackagePanel
	{
		public AddTemplateVersionPanel(Guid containerId, string parentName, string parentDescription, List<TemplateVersionModel> templateVersionPatterns)
			: base(containerId, parentName, parentDescription)
		{
			// Only patterns with IsBpmn set are serialized, so non-BPMN versions never reach the
			// combo box; a null list would throw here.
			var attachingProperties = new Dictionary<string, object>
				{
                    { "templateVersionPatterns", JsonHelper.SerializeObjectWithoutCamel(templateVersionPatterns.Where(e => e.IsBpmn), DateParseHandling.DateTime).ToString() }
				};

			this.Properties.Add(
				global::Qframework.Web.Mvc.PropertiesHelper.CreateDynamicComboBoxProperty(
							"TemplateVersionPattern",
							Resources.TemplateVersionPattern + ":",
							"General",
							string.Empty,
							4,
							attachingProperties,
							ItemScope.Create,
							string.Empty,
							true,
							string.Empty));
			// Single throws unless exactly one property is named "ParentPackage", so this must run
			// after that property has been added.
			this.Properties.Single(e => e.Name == "ParentPackage").Label = Resources.CurrentTemplate;
		}

		public override string HeaderIconClass
		{
			get
			{
				return "glyph-paper-round-plus";
			}
		}

		public override string ModuleName
		{
			get
			{
				return "CommandTool.AddPackage()";
			}
		}

		protected override void AddParentPackageProperties(Guid containerId, int tabOrder, string parentName, string parentDescription)
		{
			// The container property takes tabOrder itself and the two parent labels take tabOrder
			// + 3 and + 4. For tabOrder 1 that gives 1, 4 and 5, leaving 2 and 3 free.
			this.AddContainerProperty(containerId, tabOrder);
			this.Properties.Add(
				PropertiesHelper.CreateLabelProperty(
							"ParentPackage",
							Resources.CurrentPackage + ":",
							"General",
							tabOrder + 3,
							ItemScope.Edit,
							parentName,
							string.Empty,
							"ChangeButtons"));
			this.Properties.Add(
				PropertiesHelper.CreateLabelProperty(
							"ParentDescription",
							string.Empty,
							"General",
							tabOrder + 4,
							ItemScope.Edit,
							parentDescription,
							string.Empty,
							"withoutLabelContainer"));
		}
	}
}
