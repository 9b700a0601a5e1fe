using Fennorix.BPM.Mvc.Models.StepsConfig;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The scope instances of a process: one property for each, its name as value.
    /// </summary>
    public class ScopeInstancesPanel : BPMPanel
    {
        public ScopeInstancesPanel(ItemScopeListModel model)
        {
            AllowSave = true;
            ModelObject = model;
            AddGeneralGroupName();
            var order = 0;
            foreach (var scope in model.Scopes)
                Properties.Add(BPMPropertiesHelper.CreateProperty(scope.Id.ToString(), scope.Name, GeneralGroupName, order++, ItemScope.NonVersionLevel, scope.Name, scope.Description));
        }

        public override string ModuleName => typeof(ScopeInstancesPanel).Name;
    }
}
