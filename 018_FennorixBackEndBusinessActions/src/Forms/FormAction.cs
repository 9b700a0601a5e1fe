/*
 * Reads and edits the temp copies of form templates and form versions for the session's tenant.
 * The read path, GetTemplateVersionInfo, climbs from a version through each containing package up
 * to the root, collecting data, roles and domains at every level. It then adds the version's
 * interactive steps with default scopes, links each data item to its full domain, and drops
 * unsupported control types. Every write method follows one order: open a transaction, load the
 * temp copy through the shared PackageAction, edit its message tables in memory, save it back and
 * commit. Only then does it post an event through the static event hub connection without waiting
 * for it.
 */
using Fennorix.BusinessLayer.Messages.Forms;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Input;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Output;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Templates.DataDomainDataAdapters;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataDataAdapters;
using Fennorix.DataLayer.Templates.TemplateRoleDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Fennorix.Common;
using static Fennorix.BusinessLayer.Messages.Templates.ScopeMessage;
using Fennorix.BackEnd.BusinessActions.Helpers;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.EventHub.Connection;
using Fennorix.EventHub.Connection.Interfaces;
using Fennorix.EventHub.Dtos.Package;
using Fennorix.EventHub.Dtos.TemplateVersion;
using System.Threading.Tasks;

namespace Fennorix.BackEnd.BusinessActions.Forms
{
    public class FormAction : Qframework.BackEnd.BusinessActions.BaseActionWithSession
    {
        /// <summary>
        /// Created in the constructor with the same action id and used by every write path to load
        /// and save temp copies.
        /// </summary>
        private PackageAction packageAction;
        /// <summary>
        /// Static, so one connection is shared by every FormAction instance and by all the
        /// background notification tasks started below.
        /// </summary>
        private static readonly IEventHubConnection eventHubConnection = new EventHubConnection();

        public FormAction(Guid actionId)
            : base(actionId)
        {
            SetPackageAction(new PackageAction(actionId));
        }
        private PackageAction GetPackageAction()
        {
            return packageAction;
        }

        private void SetPackageAction(PackageAction value)
        {
            packageAction = value;
        }

        /// <summary>
        /// Builds the full view of a form version, including items inherited from containing
        /// packages. Everything in the climb is read in one context without a transaction, but
        /// FillSteps opens a second context of its own.
        /// </summary>
        public TemplateVersionOutputDto GetTemplateVersionInfo(Guid versionId)
        {
            IPackageDataAdapter packageDataAdapter = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId);
            ITemplateDataAdapter templateDataAdapter = DataAdapterFactory.Instance.GetTemplateDataAdapter(TenantId);
            ITemplateVersionDataAdapter templateVersionDataAdapter = DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(TenantId);
            ITemplateDataDataAdapter templateDataDataAdapter = DataAdapterFactory.Instance.GetTemplateDataDataAdapter(TenantId);
            IDataDomainDataAdapter dataDomainDataAdapter = DataAdapterFactory.Instance.GetDataDomainDataAdapter(TenantId);
            ITemplateRoleDataAdapter templateRoleDataAdapter = DataAdapterFactory.Instance.GetTemplateRoleDataAdapter(TenantId);
            // The adapters are resolved per tenant before the context opens, so every read below
            // uses the same tenant.
            using (DataAccessContext context = new DataAccessContext())
            {
                TemplateVersionTemp templateVersion = new TemplateVersionTemp(versionId);
                templateVersionDataAdapter.Fill(templateVersion, context);
                TemplateVersionOutputDto result = new TemplateVersionOutputDto(templateVersion.Id, templateVersion.TemplateId);
                // The climb starts at the version itself, so its own items are collected before
                // those of its template and of outer packages.
                Guid packageId = templateVersion.Id;
                bool isRootReached = false;
                // Example: version V inside template T inside folder F under root R. Passes run
                // for V, T, F and R, and Parents receives T, F, R and then R again, because
                // packageId is left unchanged on the root's own pass.
                while (!isRootReached)
                {
                    PackageBase package;
                    PackageRequestResponse packageTemp;
                    // Marks every item from a Template or TemplateVersion level, so callers can
                    // tell these apart from items inherited from plain packages.
                    bool isFromTemplateOrVersion = false;
                    package = packageDataAdapter.GetPackageById(packageId, context);
                    // The runtime type of the stored package chooses which adapter loads its temp
                    // copy. This matters because template and version temp copies carry more
                    // tables than a plain package.
                    if (package is TemplateVersion)
                    {
                        isFromTemplateOrVersion = true;
                        packageTemp = templateVersionDataAdapter.GetTemplateVersionTemp(packageId, context);
                    }
                    else if (package is Template)
                    {
                        isFromTemplateOrVersion = true;
                        packageTemp = templateDataAdapter.GetTemplateTemp(packageId, context);
                    }
                    else
                    {
                        packageTemp = packageDataAdapter.GetPackageTemp(packageId, context);
                    }
                    List<DataDomain> domains;
                    List<TemplateData> data;
                    List<TemplateRole> roles;
                    // Stored items are used when there is no temp copy or when the package is
                    // checked out by another user. Only the current user's own checkout shows the
                    // unsaved temp items.
                    if (packageTemp == null || package.CheckoutBy.Id != UserId)
                    {
                        Package storedPackage = new Package(package.Id);
                        domains = dataDomainDataAdapter.GetDataDomains(storedPackage, context);
                        data = templateDataDataAdapter.GetData(storedPackage, context);
                        roles = templateRoleDataAdapter.GetRoles(storedPackage, context);
                    }
                    else
                    {
                        domains = package.DataDomains;
                        // Loads the temp copy's domains and roles into the package object before
                        // its Data and Roles lists are read on the following lines.
                        PackageAction.FillPackageDataDomainsAndRoles(package, packageTemp);
                        data = package.Data;
                        roles = package.Roles;
                    }
                    // Items are appended level by level, so the result lists the version's items
                    // first and the outermost package's items last.
                    result.Data.AddRange(data.Select(item =>
                    {
                        return ToDataOutputDto(item, isFromTemplateOrVersion);
                    }).ToList());
                    result.Roles.AddRange(roles.Select(item =>
                    {
                        return ToRoleOutputDto(item, isFromTemplateOrVersion);
                    }).ToList());
                    result.Domains.AddRange(domains.Select(item =>
                    {
                        return ToDomainOutputDto(item, isFromTemplateOrVersion);
                    }).ToList());
                    // The loop ends only on reaching the root id. A package that is not the root
                    // must have a Container, or the next line dereferences null.
                    if (package.Id == Package.RootPackage.Id)
                    {
                        isRootReached = true;
                    }
                    else
                    {
                        packageId = package.Container.Id;
                    }
                    result.Parents.Add(packageId);
                }
                // Steps are filled before the filters below, so default scopes are added for every
                // collected data item, including ones removed on the next lines.
                FillSteps(versionId, result);
                // Linking runs before the domain filter. Data is filtered on its own domain's
                // control type, so an item whose domain is unsupported is dropped as well.
                LinkDataDomains(result);
                result.Data = result.Data.Where(IsSupportedData).ToList();
                result.Domains = result.Domains.Where(IsSupportedDomain).ToList();
                return result;
            }
        }

        /// <summary>
        /// EntityBrowser, SearchControl and CheckBox domains are hidden from the version view.
        /// Every other control type passes.
        /// </summary>
        private bool IsSupportedControlType(ControlType controlType)
        {
            return controlType != ControlType.EntityBrowser && controlType != ControlType.SearchControl && controlType != ControlType.CheckBox;
        }

        /// <summary>
        /// Only steps named in the request are changed. The event is sent after the using block, so
        /// it is never sent if loading, merging or saving throws before the commit.
        /// </summary>
        public void UpdateTempStepsScope(StepsScopesInputDto updateStepsScopesRequest)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                // Through the as cast this is null if the temp copy for the id is not a version
                // response, and the next line would then throw.
                TemplateVersionRequestResponse templateVersion = GetTemplateVersionTemp(updateStepsScopesRequest.PackageId, context);
                UpdateStepsScopes(templateVersion.Steps, updateStepsScopesRequest.Steps);
                GetPackageAction().UpdatePackageTemp(templateVersion, context);
                context.Commit();
            }
            NotifyStepsScopesUpdated(updateStepsScopesRequest.PackageId);
        }

        /// <summary>
        /// The data item is added to the template's temp copy with the client-supplied id. No check
        /// is made here for an existing row with that id.
        /// </summary>
        public void CreateTemplateData(DataInputDto createDataRequestDto)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                TemplateRequestResponse template = GetTemplateTemp(createDataRequestDto.PackageId, context);
                AddTemplateData(template, createDataRequestDto);
                GetPackageAction().UpdatePackageTemp(template, context);
                context.Commit();
            }
            // The notification runs on a background task. A failure while notifying does not reach
            // the caller and does not undo the committed change.
            NotifyPackageItemsUpdated(createDataRequestDto.PackageId, Fennorix.EventHub.Dtos.Item.Data);
        }

        public void CreateTemplateDomain(DomainInputDto templateDomain)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                TemplateRequestResponse template = GetTemplateTemp(templateDomain.PackageId, context);
                AddDataDomain(template, templateDomain);
                GetPackageAction().UpdatePackageTemp(template, context);
                context.Commit();
            }
            NotifyPackageItemsUpdated(templateDomain.PackageId, Fennorix.EventHub.Dtos.Item.Domain);
        }

        public void CreateTemplateRole(RoleInputDto createRoleRequest)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                TemplateRequestResponse template = GetTemplateTemp(createRoleRequest.PackageId, context);
                AddTemplateRole(template, createRoleRequest);
                GetPackageAction().UpdatePackageTemp(template, context);
                context.Commit();
            }
            NotifyPackageItemsUpdated(createRoleRequest.PackageId, Fennorix.EventHub.Dtos.Item.Role);
        }

        /// <summary>
        /// Unlike the create methods, the update methods look up the package type first, so they
        /// work on templates, versions and plain packages alike.
        /// </summary>
        public void UpdatePackageDomain(DomainInputDto updateDomainRequest)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                PackageRequestResponse packageTemp = GetPackageTemp(updateDomainRequest.PackageId, context);
                UpdateDataDomain(packageTemp, updateDomainRequest);
                GetPackageAction().UpdatePackageTemp(packageTemp, context);
                context.Commit();
            }
            NotifyPackageItemsUpdated(updateDomainRequest.PackageId, Fennorix.EventHub.Dtos.Item.Domain);
        }

        public void UpdatePackageData(DataInputDto updateDataRequestDto)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                PackageRequestResponse packageTemp = GetPackageTemp(updateDataRequestDto.PackageId, context);
                UpdateTemplateData(packageTemp, updateDataRequestDto);
                GetPackageAction().UpdatePackageTemp(packageTemp, context);
                context.Commit();
            }
            NotifyPackageItemsUpdated(updateDataRequestDto.PackageId, Fennorix.EventHub.Dtos.Item.Data);
        }

        /// <summary>
        /// Rows are matched by the string form of the Guid. An unknown id leaves the temp copy
        /// unchanged, yet the caller still saves it and sends the event.
        /// </summary>
        private void UpdateTemplateData(PackageRequestResponse packageTemp, DataInputDto dataInput)
        {
            TemplateDataMessage.TemplateDataRow dataRow = packageTemp.TemplateData.TemplateData.FirstOrDefault(row => row.Id == dataInput.Id.ToString());
            if (dataRow == null)
            {
                return;
            }
            // An empty DomainId means the domain is left as it is. Any other value replaces both
            // the id and the display name.
            if (dataInput.DomainId != Guid.Empty)
            {
                SetDataDomain(dataRow, dataInput);
            }
            // A null or empty name keeps the current name. A new name also resets the label, so
            // "invoice" becomes "Invoices".
            if (!string.IsNullOrEmpty(dataInput.Name))
            {
                dataRow.Name = dataInput.Name;
                dataRow.Label = GetLabel(dataInput.Name);
            }
        }

        private void SetDataDomain(TemplateDataMessage.TemplateDataRow dataRow, DataInputDto dataInput)
        {
            dataRow.DomainId = dataInput.DomainId.ToString();
            dataRow.DomainName = dataInput.DomainName;
        }

        public void UpdatePackageRole(RoleInputDto updateRoleRequestDto)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                PackageRequestResponse packageTemp = GetPackageTemp(updateRoleRequestDto.PackageId, context);
                UpdateTemplateRole(packageTemp, updateRoleRequestDto);
                GetPackageAction().UpdatePackageTemp(packageTemp, context);
                context.Commit();
            }
            NotifyPackageItemsUpdated(updateRoleRequestDto.PackageId, Fennorix.EventHub.Dtos.Item.Role);
        }

        /// <summary>
        /// Undefined is the only type rejected here. Form, FormVersion and any other type each
        /// choose a request below.
        /// </summary>
        private PackageRequestResponse GetPackageTemp(Guid packageId, DataAccessContext context)
        {
            PackageType packageType = GetPackageType(packageId, context);
            if (packageType == PackageType.Undefined)
            {
                throw new NotSupportedException();
            }
            return GetPackageTemp(packageId, packageType, context);
        }

        /// <summary>
        /// The request subtype tells PackageAction which temp copy shape to load. Every type other
        /// than Form and FormVersion falls back to the plain package request.
        /// </summary>
        private PackageRequestResponse GetPackageTemp(Guid packageId, PackageType packageType, DataAccessContext context)
        {
            SimplePackageRequestResponse request;
            switch (packageType)
            {
                case PackageType.Form:
                    request = new SimpleTemplateRequestResponse
                    {
                        PackageId = packageId
                    };
                    break;

                case PackageType.FormVersion:
                    request = new SimpleTemplateVersionRequestResponse
                    {
                        PackageId = packageId
                    };
                    break;

                default:
                    request = new SimplePackageRequestResponse
                    {
                        PackageId = packageId
                    };
                    break;
            }
            return GetPackageAction().GetPackageTemp(request, context);
        }

        /// <summary>
        /// The type is forced to Form without checking the stored type. The as cast gives null when
        /// the response is not a TemplateRequestResponse.
        /// </summary>
        private TemplateRequestResponse GetTemplateTemp(Guid packageId, DataAccessContext context)
        {
            return GetPackageTemp(packageId, PackageType.Form, context) as TemplateRequestResponse;
        }

        private TemplateVersionRequestResponse GetTemplateVersionTemp(Guid packageId, DataAccessContext context)
        {
            return GetPackageTemp(packageId, PackageType.FormVersion, context) as TemplateVersionRequestResponse;
        }

        /// <summary>
        /// Data outputs carry a reduced domain without PackageId or list items. This swaps each one
        /// for the full domain object collected for the same id. ToDictionary throws if two
        /// collected domains share an id.
        /// </summary>
        private void LinkDataDomains(TemplateVersionOutputDto templateVersion)
        {
            Dictionary<Guid, DomainOutputDto> domainsById = templateVersion.Domains.ToDictionary(domain => domain.Id);
            foreach (DataOutputDto data in templateVersion.Data)
            {
                DomainOutputDto domain;
                // A data item whose domain was not collected keeps its reduced domain.
                if (domainsById.TryGetValue(data.Domain.Id, out domain))
                {
                    data.Domain = domain;
                }
            }
        }

        /// <summary>
        /// The label is set to the raw name here, whereas AddTemplateRole passes the name through
        /// GetLabel: "approver" gives label "approver" here but "Approvers" on creation. The name
        /// is written even when it is null or empty.
        /// </summary>
        private void UpdateTemplateRole(PackageRequestResponse packageTemp, RoleInputDto roleInput)
        {
            TemplateRoleMessage.TemplateRoleRow roleRow = packageTemp.TemplateRoles.TemplateRole.FirstOrDefault(row => row.Id == roleInput.Id.ToString());
            if (roleRow != null)
            {
                roleRow.Name = roleInput.Name;
                roleRow.Label = roleInput.Name;
            }
        }

        private void AddTemplateRole(PackageRequestResponse packageTemp, RoleInputDto roleInput)
        {
            TemplateRoleMessage.TemplateRoleDataTable roleTable = packageTemp.TemplateRoles.TemplateRole;
            // The new role row takes the client id, the given name and a derived label. The
            // remaining flags, strings and the zero are fixed defaults.
            roleTable.AddTemplateRoleRow(roleInput.Id.ToString(), false, false, false, "", roleInput.Name, string.Empty, GetLabel(roleInput.Name), 0, string.Empty);
        }

        private void AddTemplateData(PackageRequestResponse packageTemp, DataInputDto dataInput)
        {
            TemplateDataMessage.TemplateDataDataTable dataTable = packageTemp.TemplateData.TemplateData;
            // The domain id is stored as a string. An empty Guid is written as the all-zero
            // string, with no check.
            dataTable.AddTemplateDataRow(dataInput.Id.ToString(), false, dataInput.Name, string.Empty, string.Empty, dataInput.DomainId.ToString(), string.Empty, string.Empty, GetLabel(dataInput.Name), 0, string.Empty, string.Empty, dataInput.DomainName);
        }

        private void AddDataDomain(PackageRequestResponse packageTemp, DomainInputDto domainInput)
        {
            DataDomainMessage.DataDomainDataTable domainTable = packageTemp.DataDomains.DataDomain;
            ControlConfigurationResponse controlConfiguration = new ControlConfigurationResponse();
            // The row bounds run from zero to long.MaxValue converted to decimal, and it gets a
            // serialized default control configuration. The control type is stored as its enum
            // name, which is what IsListControlType compares against later. Only list-style
            // control types get a default item list; all others get an empty string.
            domainTable.AddDataDomainRow(domainInput.Id.ToString(), domainInput.DataType, domainInput.ControlType.ToString(), decimal.Zero, new decimal(long.MaxValue), domainInput.DataSourceType, 0, false, SerializationUtility.ObjectToXml(controlConfiguration).InnerXml, IsListControlType(domainInput.ControlType.ToString()) ? ListDataSourceXmlHandler.GenerateDefaultItemsInList() : string.Empty, domainInput.Name, string.Empty);
        }

        /// <summary>
        /// Only the item list of a list-style domain can change through this path. Name, type and
        /// bounds are not touched, and unknown or non-list domains are silently skipped.
        /// </summary>
        private void UpdateDataDomain(PackageRequestResponse packageTemp, DomainInputDto domainInput)
        {
            DataDomainMessage.DataDomainRow domainRow = FindDataDomain(packageTemp, domainInput.Id);
            if (!HasListDataSource(domainRow))
            {
                return;
            }
            // The whole configuration XML is rebuilt from the request's item list, so items
            // missing from the request are dropped.
            domainRow.DataSourceConfigurationXml = ListDataSourceXmlHandler.BuildListDataSourceXml(domainInput.DomainItemsList);
        }

        private bool HasListDataSource(DataDomainMessage.DataDomainRow domainRow)
        {
            return domainRow != null && IsListControlType(domainRow.DomainType);
        }

        private DataDomainMessage.DataDomainRow FindDataDomain(PackageRequestResponse packageTemp, Guid domainId)
        {
            return packageTemp.DataDomains.DataDomain.FirstOrDefault(row => row.Id == domainId.ToString());
        }

        /// <summary>
        /// Compares strings against enum names, so it relies on the stored type having been written
        /// with ControlType.ToString(). Four types count as lists: List, ComboBox, ListBox and
        /// RadioButton.
        /// </summary>
        private bool IsListControlType(string controlType)
        {
            ControlType list = ControlType.List;
            ControlType comboBox = ControlType.ComboBox;
            ControlType listBox = ControlType.ListBox;
            ControlType radioButton = ControlType.RadioButton;
            return controlType == list.ToString() || controlType == comboBox.ToString() || controlType == listBox.ToString() || controlType == radioButton.ToString();
        }

        /// <summary>
        /// Uses its own context, separate from the caller's. If the temp copy is not a
        /// TemplateVersionTempRequestResponse, the version is returned with Steps as the output DTO
        /// created them.
        /// </summary>
        private void FillSteps(Guid versionId, TemplateVersionOutputDto templateVersion)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                TemplateVersionTempRequestResponse versionTemp = GetPackageTemp(versionId, PackageType.FormVersion, context) as TemplateVersionTempRequestResponse;
                if (versionTemp != null)
                {
                    templateVersion.Steps = GetInteractiveSteps(versionTemp);
                    AddMissingScopes(templateVersion);
                }
            }
        }

        private List<StepsDataDto> GetInteractiveSteps(TemplateVersionTempRequestResponse versionTemp)
        {
            // Only steps that InteractiveStepHelper reports as user-interactive are shown. Others
            // are neither returned nor given default scopes.
            return ((TemplateVersionRequestResponse) versionTemp).Steps.Where(InteractiveStepHelper.IsUserInteractive).Select(ToStepsDataDto).ToList();
        }

        /// <summary>
        /// Gives every step an entry for every collected data item and role, so the client always
        /// receives a complete grid.
        /// </summary>
        private void AddMissingScopes(TemplateVersionOutputDto templateVersion)
        {
            foreach (StepsDataDto step in templateVersion.Steps)
            {
                AddMissingDataScopes(step, templateVersion.Data);
                AddMissingRoleScopes(step, templateVersion.Roles);
            }
        }

        private void AddMissingDataScopes(StepsDataDto step, IEnumerable<DataOutputDto> data)
        {
            foreach (DataOutputDto item in data)
            {
                // A linear scan per item, so the cost grows with steps times items times existing
                // scopes.
                if (step.StepDataScope.All((ScopeMessageDataItem scope) => scope.DataId != item.Id))
                {
                    step.StepDataScope.Add(CreateDataScope(item.Id));
                }
            }
        }

        private void AddMissingRoleScopes(StepsDataDto step, IEnumerable<RoleOutputDto> roles)
        {
            foreach (RoleOutputDto role in roles)
            {
                if (step.StepRoleScope.All((ScopeMessageRoleItem scope) => scope.RoleId != role.Id))
                {
                    step.StepRoleScope.Add(CreateRoleScope(role.Id));
                }
            }
        }

        /// <summary>
        /// Default for a data item with no scope yet: run-time, not editable, adding and removing
        /// allowed, and both instance limits zero.
        /// </summary>
        private ScopeMessageDataItem CreateDataScope(Guid dataId)
        {
            return new ScopeMessageDataItem
            {
                AddAllowed = true,
                Scope = "Run-Time",
                DataId = dataId,
                IsEditable = false,
                MaxInstances = 0,
                MinInstances = 0,
                RemoveAllowed = true
            };
        }

        private ScopeMessageRoleItem CreateRoleScope(Guid roleId)
        {
            return new ScopeMessageRoleItem
            {
                AddAllowed = true,
                Scope = "Run-Time",
                RoleId = roleId,
                IsEditable = false,
                MaxInstances = 0,
                MinInstances = 0,
                RemoveAllowed = true
            };
        }

        /// <summary>
        /// Steps are matched by id. Stored steps missing from the request keep their scopes, and
        /// request entries for unknown steps are ignored.
        /// </summary>
        private void UpdateStepsScopes(IEnumerable<TemplateStepMessage> steps, List<StepsDataDto> stepsData)
        {
            foreach (TemplateStepMessage step in steps)
            {
                StepsDataDto stepData = stepsData.FirstOrDefault((StepsDataDto item) => item.StepId == step.Id);
                if (stepData != null)
                {
                    MergeDataScope(step.Scope.DataScope, stepData.StepDataScope);
                    MergeRoleScope(step.Scope.RoleScope, stepData.StepRoleScope);
                    // The step type comes from the client's request, and it decides whether
                    // Required is copied.
                    UpdateCommentsScope(step.Scope, stepData.CommentsScope, stepData.StepType);
                }
            }
        }

        private void UpdateCommentsScope(ScopeMessage scope, CommentLogScopeDto commentsScope, FennorixStepType stepType)
        {
            scope.CommentsScope.AddAllowed = commentsScope.AddAllowed;
            scope.CommentsScope.Visible = commentsScope.Visible;
            // Required is copied only for the Start step. Other steps keep their stored Required
            // value, while AddAllowed and Visible are always copied.
            if (stepType == FennorixStepType.Start)
            {
                scope.CommentsScope.Required = commentsScope.Required;
            }
        }

        /// <summary>
        /// An existing entry takes only IsEditable and Scope from the request. An unknown DataId is
        /// appended as the request's own object, with all its fields.
        /// </summary>
        private void MergeDataScope(List<ScopeMessageDataItem> target, List<ScopeMessageDataItem> source)
        {
            foreach (ScopeMessageDataItem sourceItem in source)
            {
                ScopeMessageDataItem targetItem = target.FirstOrDefault((ScopeMessageDataItem item) => item.DataId == sourceItem.DataId);
                if (targetItem != null)
                {
                    UpdateDataScopeItem(targetItem, sourceItem);
                }
                else
                {
                    target.Add(sourceItem);
                }
            }
        }

        private void UpdateDataScopeItem(ScopeMessageDataItem target, ScopeMessageDataItem source)
        {
            target.IsEditable = source.IsEditable;
            target.Scope = source.Scope;
        }

        /// <summary>
        /// Same merge rule as MergeDataScope, keyed on RoleId.
        /// </summary>
        private void MergeRoleScope(List<ScopeMessageRoleItem> target, List<ScopeMessageRoleItem> source)
        {
            foreach (ScopeMessageRoleItem sourceItem in source)
            {
                ScopeMessageRoleItem targetItem = target.FirstOrDefault((ScopeMessageRoleItem item) => item.RoleId == sourceItem.RoleId);
                if (targetItem != null)
                {
                    UpdateRoleScopeItem(targetItem, sourceItem);
                }
                else
                {
                    target.Add(sourceItem);
                }
            }
        }

        private void UpdateRoleScopeItem(ScopeMessageRoleItem target, ScopeMessageRoleItem source)
        {
            target.IsEditable = source.IsEditable;
            target.Scope = source.Scope;
        }

        /// <summary>
        /// Public, and reads with the caller's context, so it can take part in an open transaction.
        /// </summary>
        public PackageType GetPackageType(Guid packageId, DataAccessContext context)
        {
            return DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetPackageType(packageId, context);
        }

        /// <summary>
        /// Renames a custom form inside a form version's temp copy. The form is identified by its
        /// designer id, not by a row id.
        /// </summary>
        public void RenameForm(RenameFormInputDto renameFormRequest)
        {
            using (DataAccessContext context = new DataAccessContext())
            {
                context.BeginTransaction();
                TemplateVersionRequestResponse templateVersion = GetTemplateVersionTemp(renameFormRequest.PackageId, context);
                RenameCustomForm(renameFormRequest, templateVersion);
                GetPackageAction().UpdatePackageTemp(templateVersion, context);
                context.Commit();
            }
            NotifyPackageItemsUpdated(renameFormRequest.PackageId, Fennorix.EventHub.Dtos.Item.Form);
        }

        private void RenameCustomForm(RenameFormInputDto renameFormRequest, TemplateVersionRequestResponse templateVersion)
        {
            // If no row has this designer id, nothing changes, yet the temp copy is still saved
            // and the event is still sent.
            CustomFormMessage.CustomFormRow formRow = templateVersion.CustomForms.CustomForm.FirstOrDefault(row => row.FromDesignerId == renameFormRequest.FormId.ToString());
            if (formRow != null)
            {
                formRow.Name = renameFormRequest.Name;
            }
        }

        private StepsDataDto ToStepsDataDto(TemplateStepMessage step)
        {
            // StepType is derived from the step itself here. On the write path it comes back from
            // the client instead.
            CommentLogScopeDto commentsScope = ToCommentLogScopeDto(step.Scope.CommentsScope);
            return new StepsDataDto
            {
                StepId = step.Id,
                StepName = step.Name,
                StepDataScope = step.Scope.DataScope,
                StepRoleScope = step.Scope.RoleScope,
                CommentsScope = commentsScope,
                StepType = InteractiveStepHelper.IsStartEvent(step) ? FennorixStepType.Start : FennorixStepType.Step
            };
        }

        private CommentLogScopeDto ToCommentLogScopeDto(ScopeMessageCommentItem commentsScope)
        {
            return new CommentLogScopeDto
            {
                AddAllowed = commentsScope.AddAllowed,
                Visible = commentsScope.Visible,
                Required = commentsScope.Required
            };
        }

        /// <summary>
        /// Uses the reduced domain overload. LinkDataDomains later swaps in the full domain when
        /// one with the same id was collected.
        /// </summary>
        private DataOutputDto ToDataOutputDto(TemplateData data, bool isFromTemplateOrVersion)
        {
            return new DataOutputDto
            {
                Id = data.Id,
                Domain = ToDomainOutputDto(data.DataDomain),
                Name = data.Name,
                Description = data.Description,
                IsMultivalued = data.IsArray,
                PackageId = data.ContainerId,
                IsFromTemplateOrVersion = isFromTemplateOrVersion
            };
        }

        /// <summary>
        /// The full domain form, including the owning package id and the parsed list items, used
        /// for the Domains collection.
        /// </summary>
        private DomainOutputDto ToDomainOutputDto(DataDomain domain, bool isFromTemplateOrVersion)
        {
            return new DomainOutputDto
            {
                Id = domain.Id,
                Name = domain.Name,
                Description = domain.Description,
                ControlType = domain.ControlType,
                DataType = domain.DataType.FullName,
                IsFromTemplateOrVersion = isFromTemplateOrVersion,
                PackageId = domain.ContainerId,
                DomainItemsList = ListDataSourceXmlHandler.ParseListDataSourceConfig(domain.DataSourceConfigurationXml)
            };
        }

        /// <summary>
        /// Reduced form without PackageId, IsFromTemplateOrVersion or list items. It is used only
        /// as the placeholder attached to data items.
        /// </summary>
        private DomainOutputDto ToDomainOutputDto(DataDomain domain)
        {
            return new DomainOutputDto
            {
                Id = domain.Id,
                Name = domain.Name,
                Description = domain.Description,
                ControlType = domain.ControlType,
                DataType = domain.DataType.FullName
            };
        }

        private RoleOutputDto ToRoleOutputDto(TemplateRole role, bool isFromTemplateOrVersion)
        {
            return new RoleOutputDto
            {
                Id = role.Id,
                Name = role.Name,
                Description = role.Description,
                IsMultivalued = role.IsMultiUser,
                PackageId = role.ContainerId,
                IsFromTemplateOrVersion = isFromTemplateOrVersion
            };
        }

        /// <summary>
        /// Capitalizes the first character using the current culture and appends "s": "approver"
        /// becomes "Approvers". Null or empty is returned unchanged.
        /// </summary>
        private string GetLabel(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return name;
            }
            return string.Concat(char.ToUpper(name[0]).ToString(), name.Substring(1), "s");
        }

        private void NotifyPackageItemsUpdated(Guid packageId, Fennorix.EventHub.Dtos.Item item)
        {
            PackageItemsUpdatedEventDto eventDto = new PackageItemsUpdatedEventDto(packageId, TenantId, item);
            // The task is not awaited or observed, so the caller returns before the hub is
            // contacted and never sees a failure.
            Task.Run(() => eventHubConnection.NotifyPackageItemsUpdated(eventDto));
        }

        private void NotifyStepsScopesUpdated(Guid packageId)
        {
            StepsScopesUpdatedEventDto eventDto = new StepsScopesUpdatedEventDto(packageId, TenantId);
            Task.Run(() => eventHubConnection.NotifyStepsScopesUpdated(eventDto));
        }

        /// <summary>
        /// Judged on the data's linked domain. A data item with a null Domain would throw here.
        /// </summary>
        private bool IsSupportedData(DataOutputDto data)
        {
            return IsSupportedControlType(data.Domain.ControlType);
        }

        private bool IsSupportedDomain(DomainOutputDto domain)
        {
            return IsSupportedControlType(domain.ControlType);
        }
    }
}
