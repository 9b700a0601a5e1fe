using Fennorix.EventHub.Dtos.Package;
using Fennorix.EventHub.Dtos.TemplateVersion;

namespace Fennorix.EventHub.Connection.Interfaces
{
    /// <summary>
    /// Sends the event hub notices that a package's items or its steps' scopes changed.
    /// </summary>
    public interface IEventHubConnection
    {
        void NotifyPackageItemsUpdated(PackageItemsUpdatedEventDto eventDto);

        void NotifyStepsScopesUpdated(StepsScopesUpdatedEventDto eventDto);
    }
}
