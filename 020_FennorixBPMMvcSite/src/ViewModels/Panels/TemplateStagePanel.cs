/*
 * Builds the property panel for a template stage. It sets the module, header and groups, then adds
 * the header, id, description and container properties. Next come an expected-time and a
 * maximum-time property, each paired with a role list of alert addressees. A missing time on the
 * model is replaced by a relative one-day default. SetReadOnlyMode later lowers every property's
 * scope, and the scopes inside time properties, to at most Instantiation.
 */
using System;
using System.Linq;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class TemplateStagePanel : BPMPanel
    {
        public TemplateStagePanel(TemplateStageModel model, bool isReadOnly)
        {
            ModuleName = "BPSitePropertiesTemplateStage";
            HeaderPropertyName = GlobalizationKeys.Name;
            HeaderIconClass = "bpmnTemplateStage";

            AllowSave = !isReadOnly;

            AddHeaderGroupName();
            AddGeneralGroupName(Resources.General, true);
            AddGroup(GlobalizationKeys.ExpectedTime, 1, Resources.ExpectedTime);
            AddGroup(GlobalizationKeys.MaximumTime, 2, Resources.MaximumTime);

            // The counter hands out ordering indexes, and the header property takes none: id 0,
            // description 1, container 2, expected time 3, expected roles 4, maximum time 5,
            // maximum roles 6.
            var counter = 0;
            // General parameters
            AddHeaderProperty(model.Name, ItemScope.Design);
            AddIdProperty(model.Id, counter++);
            AddDescriptionProperty(model.Description, counter++);
            AddContainerProperty(model.ContainerId, counter++);

            // Additional parameters
            var expectedTimeProperty = BPMPropertiesHelper.CreateTimeInfoProperty(GlobalizationKeys.ExpectedTime, string.Empty, GlobalizationKeys.ExpectedTime, counter++, ItemScope.Design, model.ContainerId, model.ExpectedTime ?? CreateDefaultTimeInfo(), true, TimeUnit.Day, false);
            // Only the RoleId of each addressee entry goes into the role property, so an empty
            // ExpectedTimeTos gives an empty role list.
            var expectedTimeRolesEntries = model.ExpectedTimeTos.Select(x => x.RoleId).ToList();
            var expectedTimeRolesProperty = BPMPropertiesHelper.CreateRoleProperty(GlobalizationKeys.ExpectedTimeTo, Resources.ExpectedTimeAlertAddressees + GlobalizationKeys.Colon, GlobalizationKeys.ExpectedTime, expectedTimeRolesEntries, counter++);

            var maximumTimeProperty = BPMPropertiesHelper.CreateTimeInfoProperty(GlobalizationKeys.MaximumTime, string.Empty, GlobalizationKeys.MaximumTime, counter++, ItemScope.Design, model.ContainerId, model.MaximumTime ?? CreateDefaultTimeInfo(), true, TimeUnit.Day, false);
            var maximumTimeRolesEntries = model.MaximumTimeTos.Select(x => x.RoleId).ToList();
            var maximumTimeRolesProperty = BPMPropertiesHelper.CreateRoleProperty(GlobalizationKeys.MaximumTimeTo, Resources.TimeoutAlertAddressees + GlobalizationKeys.Colon, GlobalizationKeys.MaximumTime, maximumTimeRolesEntries, counter++);

            // Properties are added in a different order from the one they were created in; each
            // keeps the index it got from the counter above.
            Properties.Add(expectedTimeRolesProperty);
            Properties.Add(maximumTimeRolesProperty);
            Properties.Add(expectedTimeProperty);
            Properties.Add(maximumTimeProperty);
        }

        private TimeInfo CreateDefaultTimeInfo()
        {
            // The default is relative, one day long, stamped with the current UTC time, and uses
            // hours as its unit, unlike the Day unit passed for the property.
            return new TimeInfo(TimeInfoType.Relative, TimestampFactory.Instance.UTCNow, TimeSpan.FromDays(1), false, Guid.Empty, TimeUnit.Hour);
        }

        public override void SetReadOnlyMode()
        {
            AllowSave = false;

            foreach (var iip in Properties)
            {
                // This relies on the ordering of ItemScope values: scopes above Instantiation are
                // lowered to it, and lower scopes stay as they are.
                if (iip.Scope > ItemScope.Instantiation)
                    iip.Scope = ItemScope.Instantiation;

                // Time properties carry subcomponents with scopes of their own, so those are
                // capped separately.
                if (iip is TimeInfoPropertyModel)
                    foreach (var subcomponent in ((TimeInfoPropertyModel)iip).Subcomponents.Values)
                        if (subcomponent.Scope > ItemScope.Instantiation)
                            subcomponent.Scope = ItemScope.Instantiation;
            }
        }
    }
}
