using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.Common;
using Fennorix.BPM.Mvc.Site.Handlers;
using Qframework.Common.Exceptions;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.Request;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Mvc.Site.ViewModels;
using Fennorix.BPM.Mvc.Site.ViewModels.Panels;
using Fennorix.BPM.Mvc.Site.ViewModels.Tabs;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;
using System.Xml;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.DataSource.Configuration;
using Fennorix.Export.Messages;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.BPM.Mvc.Site.Controllers
{
	public partial class PackageController : BPMController
	{
		/// <summary>
		/// Gets the template temporal form.
		/// </summary>
		/// <param name="templateId">Template identifier.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <returns>Json result with template form.</returns>
		[JsonErrorHandler(false)]
		[HttpGet]
		public async Task<ContentResult> GetTemplateTemp(Guid templateId, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var template = await this.PackageActions.GetTemplateTemp(templateId, cancellationToken);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, template), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Gets the package temporal form.
		/// </summary>
		/// <param name="packageId">Package identifier.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <returns>Json result with package form.</returns>
		[JsonErrorHandler(false)]
		[HttpGet]
		public async Task<ContentResult> GetPackageTemp(Guid packageId, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var package = await this.PackageActions.GetPackageTemp(packageId, cancellationToken);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, package), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Gets the template version temporal form.
		/// </summary>
		/// <param name="templateId">Template identifier.</param>
		/// <param name="versionId">Version identifier.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <returns>Json result with template version form.</returns>
		[JsonErrorHandler(false)]
		[HttpGet]
		public async Task<ContentResult> GetTemplateVersionTemp(Guid templateId, Guid versionId, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var version = await this.PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, version), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Action to return the Form Template operations
		/// </summary>
		/// <param name="templateId">Template identifier.</param>
		/// <param name="versionId">Version identifier.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <returns>Partial view result with the template form.</returns>
		[HttpGet]
		public async Task<ActionResult> Template(Guid templateId, Guid? versionId, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var templateVersion = await this.PackageActions.GetTemplateVersionTemp(templateId, versionId.Value, cancellationToken);

			return View(templateVersion);
		}

		/// <summary>
		/// Launch the _Template partial view
		/// </summary>
		/// <param name="templateId">Template identifier.</param>
		/// <param name="versionId">Version identifier.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <returns>Partial view result with the template form.</returns>
		[HttpGet]
		public async Task<ActionResult> _Template(Guid templateId, Guid versionId, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var templateVersion = await this.PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);
			var tab = new Tab(versionId, !await this.PackageActions.IsPackageCheckedOutByUser(versionId), templateVersion)
			{
				ModuleName = GlobalConstants.GraphDesignModuleName,
				TabType =  Fennorix.BPM.Mvc.Site.ViewModels.Tabs.TabType.Graph
			};

			return PartialView($"_Template", tab);
		}

		/// <summary>
		/// Save the form per template version.
		/// </summary>
		/// <returns>Json result with template version</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> UpdateTemplateVersionTemp()
		{
			var template = Qframework.Web.Mvc.ControllersHelper.Deserialize<TemplateVersionModel>(this,
																			"json",
																			TypeNameHandling.Auto,
																			DateParseHandling.None);

			// Save the current graph
			await this.PackageActions.UpdateTemplateVersionTemp(template);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, null), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Save the form per template.
		/// </summary>
		/// <returns>Json result</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> UpdateTemplateTemp()
		{
			var template = Qframework.Web.Mvc.ControllersHelper.Deserialize<Fennorix.BPM.Mvc.Models.SolutionTree.TemplateModel>(this,
																			"json",
																			TypeNameHandling.Auto);

			await this.PackageActions.UpdateTemplateTemp(template);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, null), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Save the form per package.
		/// </summary>
		/// <returns>Json result</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> UpdatePackageTemp()
		{
			var package = Qframework.Web.Mvc.ControllersHelper.Deserialize<PackageModel>(this,
																			"json",
																			TypeNameHandling.Auto);

			await this.PackageActions.UpdatePackageTemp(package);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, null), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Action result to insert a new package.
		/// </summary>
		/// <param name="containerId">Container identifier.</param>
		/// <returns>Partial monitoring form view.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Create, "containerId")]
		public ActionResult AddPackage(Guid containerId, string parentName, string parentDescription)
		{
			var viewModel = new AddPackagePanel(containerId, parentName, parentDescription);

			return this.PartialView(Views.Package.AddPackage.Name, viewModel);
		}

		/// <summary>
		/// Post action to add a new Package.
		/// </summary>
		/// <param name="element">The new package business entity.</param>
		/// <returns>Monitoring form view.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Create,"element[ContainerId]")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> AddPackage(NewPackageViewModel element)
		{
			var package = await this.PackageActions.CreateNewPackage(element.ContainerId, element.Name, element.Description);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, package), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// View Action to view the AddTemplate control
		/// </summary>
		/// <param name="containerId">ContainerId parameter referenced. It could be the RootProject or the ParentPackage.</param>
		/// <returns>The AddTemplatePanel Partial view</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Create, "containerId")]
		public async Task<ActionResult> AddTemplate(Guid containerId, string parentName, string parentDescription, bool createParentPackageDefaultValue)
		{
			var templatePatterns = await this.PackageActions.GetSimpleTemplatePatternsAsync();

			AddTemplatePanel viewModel = new AddTemplatePanel(containerId, parentName, parentDescription, templatePatterns, createParentPackageDefaultValue);

			return this.PartialView( Views.Package.AddTemplate.Name, viewModel);
		}

		/// <summary>
		/// Post action to add a new Template.
		/// </summary>
		/// <param name="element">The new template business entity.</param>
		/// <returns>Json standard output.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Create, "element[ContainerId]")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> AddTemplate(NewTemplateViewModel element)
		{
			var template = await this.PackageActions.CreateNewTemplate(element.ContainerId, element.Name, element.Description, element.TemplatePatternId, element.IsBpmn, element.CreateParentPackage);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, template), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// View Action to view the AddTemplate control
		/// </summary>
		/// <param name="containerId">ContainerId parameter referenced. It could be the RootProject or the ParentPackage.</param>
		/// <returns>The AddTemplatePanel Partial view</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Create, "containerId")]
		public async Task<ActionResult> AddCustomTemplate(Guid templatePatternId, Guid containerId, string parentName, string parentDescription, bool createParentPackageDefaultValue)
		{
			var templatePatterns = new List<SimpleTemplatePatternModel> { await this.PackageActions.GetSimpleTemplatePatternById(templatePatternId) };

			AddCustomTemplatePanel viewModel = new AddCustomTemplatePanel(containerId, parentName, parentDescription, templatePatterns, createParentPackageDefaultValue);

			return this.PartialView(Views.Package.AddTemplate.Name, viewModel);
		}

		/// <summary>
		/// View Action to view the AddTemplate control
		/// </summary>
		/// <param name="containerId">ContainerId parameter referenced. It could be the RootProject or the ParentPackage.</param>
		/// <returns>The AddTemplate Partial view</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Create, "containerId")]
		public async Task<ActionResult> AddTemplateVersion(Guid containerId, string parentName, string parentDescription)
		{
			var templateVersionPatterns = await this.PackageActions.GetTemplateVersionPatterns();

			AddTemplateVersionPanel viewModel = new AddTemplateVersionPanel(containerId, parentName, parentDescription, templateVersionPatterns);

			return this.PartialView(Views.Package.AddTemplate.Name, viewModel);
		}

		/// <summary>
		/// Post action to add a new TemplateVersion.
		/// </summary>
		/// <param name="element">The new template business entity.</param>
		/// <returns>Json standard output.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Create, "element[ContainerId]")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> AddTemplateVersion(NewTemplateVersionViewModel element)
		{
			var templateVersion = await this.PackageActions.CreateNewTemplateVersion(element.ContainerId, element.Name, element.Description, element.TemplatePatternId, element.TemplateVersionPatternId, element.IsBpmn);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, templateVersion), GlobalConstants.JsonContentType);
		}


		/// <summary>
		/// Post Action to delete a package (Could be a template, package, templateversion).
		/// </summary>
		/// <returns>Json standard output.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Delete, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> DeletePackage()
		{
			var package = Qframework.Web.Mvc.ControllersHelper.Deserialize<PackageBaseModel>(this,
																			"json",
																			TypeNameHandling.Auto);

			await this.PackageActions.DeletePackage(package);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, null), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Check the specific package, validating if the user have the correct permissions.
		/// </summary>
		/// <param name="packageId">The package identifier.</param>
		/// <param name="compatibleMode">Is in CompatibleMode. For IE compatibilities.</param>
		/// <returns>Package selection form template.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> CheckOutPackage(Guid packageId, bool compatibleMode)
		{
			var package = await this.PackageActions.CheckoutPackage(packageId, compatibleMode);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, package), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Undo the Checkout per Package.
		/// </summary>
		/// <param name="packageId">The package identifier.</param>
		/// <returns>Json standard result.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> UndoCheckOutPackage(Guid packageId)
		{
			var package = await this.PackageActions.UndoCheckoutPackage(packageId);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, package), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Undo the Checkout per Template.
		/// </summary>
		/// <param name="packageId">The template identifier.</param>
		/// <returns>Json standard result.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> UndoCheckOutTemplate(Guid packageId)
		{
			var package = await this.PackageActions.UndoCheckoutTemplate(packageId);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, package), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Undo the Checkout per TemplateVersion.
		/// </summary>
		/// <param name="packageId">The template version identifier.</param>
		/// <param name="containerId">The TemplateId identifier.</param>
		/// <returns>Json standard result.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> UndoCheckOutTemplateVersion(Guid packageId, Guid containerId)
		{
			var package = await this.PackageActions.UndoCheckoutTemplateVersion(packageId, containerId);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, package), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Execute the checkin action per TemplateVersion
		/// </summary>
		/// <param name="packageItem">TemplateVersion being checked in</param>
		/// <returns>Json standard result.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> CheckInTemplateVersion(TemplateVersionModel packageItem)
		{
			packageItem = Qframework.Web.Mvc.ControllersHelper.Deserialize<TemplateVersionModel>(this,
																			"json",
																			TypeNameHandling.Auto,
																			DateParseHandling.None);
			if (BackendActions.IsCheckinCommentRequired && string.IsNullOrEmpty(packageItem.Comment))
			{
				throw new FunctionalException(Resources.MessageCannotBeEmpty);
			}

			// If its out graph, we get the graph version for the checkin from qflowgraph
			var fennorixTemplate = !packageItem.IsBpmn ? 
									await this.PackageActions.GetFennorixGraphTemplateVersion(packageItem) : 
									null;

			var errors = packageItem.IsBpmn && !packageItem.IsDraft ? 
							this.PackageActions.ValidateBPMNTemplateVersion(packageItem) : 
							new List<ValidationResultModel>();

			if (errors.Count > 0)
			{
				return Content(Qframework.Web.Mvc.ControllersHelper.SerializeErrorJson(this, string.Empty, errors),
									GlobalConstants.JsonContentType);
			}

			var packageResult = !packageItem.IsBpmn ? 
									await this.PackageActions.CheckInTemplateVersion(packageItem, fennorixTemplate.Steps, fennorixTemplate.Connections, fennorixTemplate.GraphicConfiguration) : 
									await this.PackageActions.CheckInTemplateBPMVersion(packageItem);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Checks in the template version from temp.
		/// </summary>
		/// <param name="templateId">Template identifier.</param>
		/// <param name="versionId">Version identifier.</param>
		/// <param name="comment">Check-in comment.</param>
		/// <returns>Json result with template version checked in.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "versionId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> CheckInTemplateVersionFromTemp(Guid templateId, Guid versionId, string comment, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			if (BackendActions.IsCheckinCommentRequired && string.IsNullOrEmpty(comment))
			{
				throw new FunctionalException(Resources.MessageCannotBeEmpty);
			}

			var templateVersion = await this.PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);
			templateVersion.Comment = comment;

			// If its out graph, we get the graph version for the checkin from qflowgraph
			var fennorixTemplate = !templateVersion.IsBpmn ? 
									await this.PackageActions.GetFennorixGraphTemplateVersion(templateVersion) : 
									null;

			var errors = templateVersion.IsBpmn && !templateVersion.IsDraft? 
							this.PackageActions.ValidateBPMNTemplateVersion(templateVersion) : 
							new List<ValidationResultModel>();
			
			if (errors.Count > 0)
			{
				return Content(Qframework.Web.Mvc.ControllersHelper.SerializeErrorJson(this, string.Empty, errors),
									GlobalConstants.JsonContentType);
			}

			var packageResult = !templateVersion.IsBpmn ? 
									await this.PackageActions.CheckInTemplateVersion(templateVersion, fennorixTemplate.Steps, fennorixTemplate.Connections, fennorixTemplate.GraphicConfiguration) : 
									await this.PackageActions.CheckInTemplateBPMVersion(templateVersion);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Action to validate the current versionxml. It returns a JsonResult.
		/// </summary>
		/// <returns> 
		/// The result JsonString.
		/// </returns>
		[HttpPost]
		[ValidateInput(false)]
		[JsonErrorHandler(false)]
		public ContentResult ValidateTemplateVersion()
		{
			var templateVersion = Qframework.Web.Mvc.ControllersHelper.Deserialize<TemplateVersionModel>(
																		this,
																		"json",
																		TypeNameHandling.Auto);

			// Validate BPMN xml
			var errors = this.PackageActions.ValidateBPMNTemplateVersion(templateVersion);
			
			string result = errors.Count > 0
				? Qframework.Web.Mvc.ControllersHelper.SerializeErrorJson(this, string.Empty, errors)
				: Qframework.Web.Mvc.ControllersHelper
					.SerializeOkJson(this, null, string.Empty);

			return Content(result, GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Execute the checkin action per Template
		/// </summary>
		/// <returns>Json standard result.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> CheckInTemplate()
		{

			var package = Qframework.Web.Mvc.ControllersHelper.Deserialize<TemplateModel>(this,
																			"json",
																			TypeNameHandling.Auto);
			if (BackendActions.IsCheckinCommentRequired && string.IsNullOrEmpty(package.Comment))
			{
				throw new FunctionalException(Resources.MessageCannotBeEmpty);
			}

			var packageResult = await this.PackageActions.CheckInTemplate(package);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Checks in the template from temp.
		/// </summary>
		/// <param name="templateId">Template identifier.</param>
		/// <param name="comment">Check-in comment.</param>
		/// <returns>Json result with template version checked in.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "templateId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> CheckInTemplateFromTemp(Guid templateId, string comment, CancellationToken cancellationToken = new CancellationToken())
		{
			if (BackendActions.IsCheckinCommentRequired && string.IsNullOrEmpty(comment))
			{
				throw new FunctionalException(Resources.MessageCannotBeEmpty);
			}

			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var template = await this.PackageActions.GetTemplateTemp(templateId, cancellationToken);
			template.Comment = comment;
			
			var packageResult = await this.PackageActions.CheckInTemplate(template);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Execute the checkin action per Package
		/// </summary>
		/// <returns>Json standard result.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ContentResult> CheckInPackage()
		{
			var package = Qframework.Web.Mvc.ControllersHelper.Deserialize<PackageModel>(this,
																			"json",
																			TypeNameHandling.Auto);
			if (BackendActions.IsCheckinCommentRequired && string.IsNullOrEmpty(package.Comment))
			{
				throw new FunctionalException(Resources.MessageCannotBeEmpty);
			}

			var packageResult = await this.PackageActions.CheckInPackage(package);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Checks in the package from temp.
		/// </summary>
		/// <param name="packageId">Package identifier.</param>
		/// <param name="comment">Check-in comment.</param>
		/// <returns>Json result with template version checked in.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> CheckInPackageFromTemp(Guid packageId, string comment, CancellationToken cancellationToken = new CancellationToken())
		{
			if (BackendActions.IsCheckinCommentRequired && string.IsNullOrEmpty(comment))
			{
				throw new FunctionalException(Resources.MessageCannotBeEmpty);
			}

			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var package = await this.PackageActions.GetPackageTemp(packageId, cancellationToken);
			package.Comment = comment;
			
			var packageResult = await this.PackageActions.CheckInPackage(package);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Execute the update item action per Package
		/// </summary>
		/// <returns>Json standard result.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> UpdatePackage()
		{
			var updateRequest = Qframework.Web.Mvc.ControllersHelper.Deserialize<SimplePackageRequest>(
																			this,
																			"json",
																			TypeNameHandling.Auto);

			await this.ValidateIsAllowedToDoAction(updateRequest);

			var packageResult = await this.PackageActions.UpdatePackage(updateRequest);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Validates if the package belongs to certain type in which is not allowed to do the action.
		/// </summary>
		/// <param name="par">The simple package request parameter.</param>
		private async Task ValidateIsAllowedToDoAction(SimplePackageRequest par)
		{
			if (par is SimpleTemplateRequest)
			{
				// We want to control the edition of the ProdutionVersionId if not, its free of control.
				var virtualPackage = (TemplateModel)await this.PackageActions.GetPackageBasicInfo(par.Id);
				var localPar = (SimpleTemplateRequest)par;
				if (localPar.ProductionVersionId != Guid.Empty && virtualPackage.ProductionVersionId != localPar.ProductionVersionId)
				{
					var versionPackage = (TemplateVersionModel)await this.PackageActions.GetPackageBasicInfo(localPar.ProductionVersionId);
					// Check if is checked out
					if (versionPackage.CheckoutStatus == CheckoutStatus.CheckedOut)
					{
						throw new FunctionalException(Resources.CheckinFirst);
					}

					// Check if is draft
					if (versionPackage.IsDraft)
					{
						throw new FunctionalException(Resources.CannotSetInProduction);
					}
				}
			}
		}

		/// <summary>
		/// Check the specific package, validating if the user have the correct permissions.
		/// </summary>
		/// <returns>Package selection form template.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, PackageOperation.AssignSecurity, "packageItem", true, "Id")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> UpdatePackageOwnerInfo()
		{
			var element = Qframework.Web.Mvc.ControllersHelper.Deserialize<SimplePackageRequest>(
																								this,
																								"json",
																								TypeNameHandling.Auto);

			await this.PackageActions.UpdatePackageOwnerInfo(element);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, null), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Gets the package properties.
		/// </summary>
		/// <param name="item">Id.</param>
		/// <param name="cancellationToken">Cancellation Token.</param>
		/// <returns>Partial view result with properties per package</returns>
		[HttpPost]
		public async Task<ActionResult> PackageProperties(SimplePackageRequest item, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var packageModel = await this.PackageActions.GetPackageTempModel(item, cancellationToken);
			bool isReadOnly;
			PackagePropertiesPanel viewModel;
			if (packageModel is TemplateVersionModel)
			{
				viewModel = new TemplateVersionPropertiesPanel((TemplateVersionModel)packageModel);
			}
			else if (packageModel is TemplateModel)
			{
				viewModel = new TemplatePropertiesPanel((TemplateModel)packageModel);
			}
			else
			{
				viewModel = new PackagePropertiesPanel(packageModel);
			}

			isReadOnly = packageModel.CheckoutStatus == CheckoutStatus.NotCheckedOut
					|| !await this.BPMSecurityActions.IsOperationAllowed(item.Id, PackageOperation.Update);

			if (isReadOnly)
			{
				viewModel.SetReadOnlyMode();
			}

			return PartialView($"{Views.Package.PackageProperties.Name}", viewModel);
		}

		/// <summary>
		/// Gets the package security settings.
		/// </summary>
		/// <param name="packageId">Package identifier.</param>
		/// <returns>Partial view result with the security settings of the package</returns>
		[HttpGet]
		public async Task<ActionResult> ShowPackageSecuritySettings(Guid packageId)
		{
			var roles = await BackendActions.GetPackageSecurityRoles(packageId);

			var viewModel = new Site.ViewModels.Panels.PackageSecuritySettingsPanel(packageId, roles);

			if (!await this.BPMSecurityActions.IsOperationAllowed(packageId, PackageOperation.AssignSecurity))
			{
				viewModel.SetReadOnlyMode();
			}

			return this.PartialView(Views.Security.SecuritySettings.Name, viewModel);
		}

		/// <summary>
		/// Save the Package Settings.
		/// </summary>
		/// <param name="packageId">Package identifier.</param>
		/// <param name="packageSecuritySettings">Package security settings.</param>
		/// <returns>Json standard result.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.AssignSecurity, "packageId")]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> UpdatePackageSettings(Guid packageId, List<SecurityRoleModel> packageSecuritySettings)
		{
			await BackendActions.UpdatePackageSettings(packageId, packageSecuritySettings);

			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, null), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Returns excess guids required to use in the the bpm package xml.
		/// </summary>
		/// <param name="amount">Amount of guids required.</param>
		/// <returns>New guids .</returns>
		[JsonErrorHandler(false)]
		[HttpGet]
		public ContentResult GetNewGuids(int? amount)
		{
			amount = amount ?? 20;

			var guids = new List<Guid>();

			for (var i = 0; i < amount; i++)
			{
				guids.Add(Guid.NewGuid());
			}

			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, guids), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Returns the general search panel.
		/// </summary>
		/// <returns>The general search partial view.</returns>
		[HttpGet]
		public ActionResult GeneralSearch()
		{

			var viewModel = new SearchPanel();

			return this.PartialView(Views.Search.GeneralSearch.Name, viewModel);
		}

		/// <summary>
		/// Gets the package history.
		/// </summary>
		/// <param name="packageId">Package identifier.</param>
		/// <param name="packageName">Package name.</param>
		/// <returns>Partial view to show the history of the package</returns>
		[HttpPost]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public async Task<ActionResult> GetPackageHistory(Guid packageId, string packageName)
		{
			var result = await this.PackageActions.GetPackageHistory(packageId);
			var viewModel = new PackageHistoryPanel(result, packageName);
			return this.PartialView(Views.Package.PackageHistory.Name, viewModel);
		}

		/// <summary>
		/// Searching in the Explorer.
		/// </summary>
		/// <returns>Result of the search based on the parameteres </returns>
		[HttpPost]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> FindItemsGeneralSearch(string name,
																List<TemplateItemType> itemTypes,
																SearchPackageItemLocation itemLocation,
																Guid packageId)
		{

			var result = await PackageActions.SearchPackageItem(name, itemTypes, itemLocation, packageId);
			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, result), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Action result to import a package.
		/// </summary>
		/// <returns>Monitoring form view.</returns>
		[HttpPost]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		public ActionResult ImportPackage(Guid packageId, bool allowsBpmn, string packageName)
		{
			var viewModel = new ImportPackagePanel(packageId, allowsBpmn, packageName);

			return this.PartialView(Views.Package.ImportPackage.Name, viewModel);
		}

		/// <summary>
		/// Imports the package file.
		/// </summary>
		/// <param name="packageFile">Package file.</param>
		/// <param name="packageId">Package identifier.</param>
		/// <param name="fixMissingReferences">If set to <c>true</c> fix missing references.</param>
		/// <param name="updateParameters">If set to <c>true</c> update parameters.</param>
		/// <param name="downloadFormat">Download format.</param>
		/// <returns>JSon with import process.</returns>
		[HttpPost]
		[JsonErrorHandler(false)]
		[PackageOperationAuthorize(PackageOperation.Update, "packageId")]
		public async Task<ContentResult> ImportPackageFile(
			HttpPostedFileBase packageFile,
			Guid packageId,
			bool fixMissingReferences,
			bool updateParameters,
			ExportFileFormat downloadFormat,
			bool? createCopy)
		{
			PackageMessage packageEntity = null;

			// If XML or BPMN
			if (downloadFormat == ExportFileFormat.Xml)
			{
				packageEntity = this.PackageActions.ReadFromFile(packageFile.InputStream, packageFile.FileName);
			}
			else
			{
				packageEntity = this.PackageActions.ParseBpmnXmlToTemplateVersion(packageFile);
			}

			var importResult = await this.ImportPackageInternal(
				packageEntity,
				packageFile,
				packageId,
				fixMissingReferences,
				updateParameters,
				downloadFormat,
				createCopy);

			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeWithoutCamel(this, importResult), GlobalConstants.JsonContentType);
		}

		/// <summary>
		/// Validates the name of the file.
		/// </summary>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="format">The format.</param>
		/// <param name="containerId">The container identifier.</param>
		/// <returns>Returns an instance of validation result along the validation data.</returns>
		private async Task<ValidationResult> ValidateFileName(
			string fileName,
			ExportFileFormat format,
			Guid containerId)
		{
			var result = new ValidationResult();
			var validRegex = new Regex(@"(.*?)(\.[^.]*$|$)");
			var validExtension = validRegex.Match(fileName).Groups[2].Value.ToLower();

			if (validExtension != null)
			{
				var container = await this.PackageActions.GetPackageBasicInfo(containerId);
				if (format == ExportFileFormat.Xml)
				{
					if (container is PackageModel)
					{
						result.ErrorMessage = Resources.InvalidImportPackageExtensions + ConfigurationNames.PackageExtension;
						result.Success = validExtension == GlobalConstants.ExtensionNames.PackageExtensionLowercase || validExtension == ConfigurationNames.PackageExtension || validExtension == ConfigurationNames.TemplatePackageExtension || validExtension == ConfigurationNames.CSPackageExtension;
					}

					if (container is TemplateModel)
					{
						result.ErrorMessage = Resources.InvalidImportPackageExtensions + ConfigurationNames.TemplateExtension;
						result.Success = validExtension == GlobalConstants.ExtensionNames.TemplateExtensionLowercase || validExtension == ConfigurationNames.TemplateExtension;
					}
				}
				else if (format == ExportFileFormat.Bpmn && container is TemplateModel)
				{
					result.ErrorMessage = Resources.InvalidImportPackageExtension + ConfigurationNames.BpmnExtension;
					result.Success = validExtension == ConfigurationNames.BpmnExtension;
				}
			}

			return result;
		}

		/// <summary>
		/// Shows the export package panel.
		/// </summary>
		/// <param name="packageId">The package identifier.</param>
		/// <returns>The export package partial view</returns>
		[HttpPost]
		[JsonErrorHandler(false)]
		[ValidateInput(false)]
		[PackageOperationAuthorize(PackageOperation.Export, "packageId")]
		public ActionResult ExportPackage(Guid packageId, string packageName, bool isBPMN, bool allowsRecursive)
		{
			var viewModel = new SimpleExportPackagePanel(packageId, packageName, isBPMN, allowsRecursive);

			return this.PartialView(Views.Package.ExportPackagePanel, viewModel);
		}

		/// <summary>
		/// Exports the template to a bpmn file.
		/// </summary>
		/// <param name="fileName">NameFile.</param>
		/// <param name="templateId">template identifier.</param>
		/// <param name="versionId">Version identifier.</param>
		/// <param name="cancellationToken">Cancelation token.</param>
		/// <returns>Returns the file result.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Export, "versionId")]
		public async Task<FileResult> ExportBpmnFile(string fileName, Guid templateId, Guid versionId, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			// Loads the template version
			var model = await this.PackageActions.GetTemplateVersionTemp(templateId, versionId, cancellationToken);
			var content = model.GraphicXml;

			var output = Encoding.UTF8.GetBytes(content.OuterXml);
			return File(output, GlobalConstants.XmlContentType, fileName + GlobalConstants.ExtensionNames.BPMNExtension);
		}

		/// <summary>
		/// Gets the serialization of xml as string. This operation is used before exporting a BPMN file
		/// </summary>
		/// <param name="serializedGraphicXml">Xml content of XmlDocument.</param>
		/// <returns>Returns the output response stream per file result.</returns>
		[HttpPost]
		[ToolOperationAuthorize(ToolOperation.Execute)]
		public string GetBpmnFileStringFromGraphXml(string serializedGraphicXml)
		{
			var doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(serializedGraphicXml);

			return doc.OuterXml;
		}

		/// <summary>
		/// Exports as an XML file.
		/// </summary>
		/// <param name="packageId">The package identifier.</param>
		/// <param name="packageFileName">Package file.</param>
		/// <param name="downloadFormat">Format for download.</param>
		/// <param name="isRecursive">Determines if it is recursive or no.</param>
		/// <param name="gZipCompress">Determines if it is compressed or not.</param>
		/// <param name="cancellationToken">Cancellation token.</param>
		/// <returns>Returns the output response stream per file result.</returns>
		[HttpGet]
		[PackageOperationAuthorize(PackageOperation.Export, "packageId")]
		public async Task<FileResult> ExportPackageFile(Guid packageId, string packageFileName, ExportFileFormat downloadFormat, bool isRecursive, bool gZipCompress, CancellationToken cancellationToken = new CancellationToken())
		{
			cancellationToken = this.LinkCancellationAndDisconnectedToken(cancellationToken);
			var package = await this.PackageActions.GetPackageTree(packageId, cancellationToken);

			if (package.CheckoutStatus == CheckoutStatus.CheckedOut || isRecursive && !this.IsRecursive(package))
			{
				throw new FunctionalException(Resources.CheckInBeforeExport);
			}

			if (string.IsNullOrWhiteSpace(packageFileName))
			{
				throw new FunctionalException(Resources.FileNameMustHaveValue);
			}

			var extension = GlobalConstants.ExtensionNames.PackageExtension;
			byte[] output = null;
			var useBpmn = false;
			// Checks if it is a version
			if (downloadFormat == ExportFileFormat.Bpmn && package is TemplateVersionModel)
			{
				useBpmn = true;
				extension = GlobalConstants.ExtensionNames.BPMNExtension;
			}
			else
			{
				if (package is PackageModel)
				{
					extension = GlobalConstants.ExtensionNames.PackageExtension;
				}

				if (package is TemplateModel)
				{
					extension = GlobalConstants.ExtensionNames.TemplateExtension;
				}

				// Checks if it is a version
				if (package is TemplateVersionModel)
				{
					extension = GlobalConstants.ExtensionNames.TemplateVersionExtension;
				}
			}

			// Export File content
			output = await this.PackageActions.ExportPackageFile(
																	packageId,
																	isRecursive,
																	gZipCompress,
																	useBpmn);

			return gZipCompress ? this.File(
										output,
										GlobalConstants.GZIPMimeType,
										$"{packageFileName}{GlobalConstants.ExtensionNames.GzExtension}{extension}{GlobalConstants.ExtensionNames.GzExtension}") :
									this.File(
										output,
										GlobalConstants.XmlContentType,
										$"{packageFileName}{extension}");
		}

		/// <summary>
		/// Determines whether the specified package is recursive.
		/// </summary>
		/// <param name="packageModel">The package model.</param>
		/// <returns>The value indicating if the package is recursive.</returns>
		private bool IsRecursive(PackageBaseModel packageModel)
		{
			if (packageModel.CheckoutStatus == CheckoutStatus.CheckedOut)
			{
				return false;
			}

			if (packageModel is PackageModel package)
			{
				if (package.SubPackages.Count > 0)
				{
					foreach (var item in package.SubPackages)
					{
						if (!this.IsRecursive(item))
						{
							return false;
						}
					}
				}
			}

			if (packageModel is TemplateModel template)
			{
				if (template.Versions.Count > 0)
				{
					foreach (var item in template.Versions)
					{
						if (!this.IsRecursive(item))
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Gets my recent template versions.
		/// </summary>
		/// <returns>My recent template versions.</returns>
		[HttpGet]
		[JsonErrorHandler(false)]
		public async Task<ContentResult> GetMyRecentTemplateVersions()
		{
			var packageBaseModelList = await this.PackageActions.GetMyRecentTemplateVersions();

			return Content(Qframework.Web.Mvc.ControllersHelper.SerializeOkJson(this, packageBaseModelList), GlobalConstants.JsonContentType);
		}
	}
}
