/*
 * Builds the property panel used to view or edit a bot item. The constructor registers the header,
 * general, parameters, notification and timeout groups, then fills them from the BotModel, taking
 * each property's position from a counter that rises by one per property. The simple properties go
 * into the list as soon as they are built. The parameters table, the scope checkbox wrapping the
 * items-scope editor, the notification radio list and the timeout checkbox wrapping the time
 * editor are added last. SetReadOnlyMode later walks that list, lowering scopes and descending
 * into the checkbox subcomponents. The constructor also writes a default Timeout into the passed
 * model when it has none.
 */
using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Site.Properties;
using System.Web.Mvc;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Site;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.Common;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class TemplateBotPanel : BPMPanel
    {
        public TemplateBotPanel(BotModel model, bool isReadOnly)
        {
            this.ModuleName = Search.DesignTime.Bots;
            this.HeaderPropertyName = Resources.Label;
            this.HeaderIconClass = Search.DesignTime.Bot;


            // Read-only panels start without save; SetReadOnlyMode also clears this flag when
            // called.
            this.AllowSave = !isReadOnly;

            AddHeaderGroupName();
            AddGeneralGroupName(Search.DesignTime.General, true);
            // The numbers 1, 2 and 3 order the Parameters, Notification and Timeout groups after
            // the general group.
            AddGroup(Search.DesignTime.Parameters, 1, Fennorix.BPM.Mvc.Site.Properties.Resources.Parameters);
            AddGroup(Search.DesignTime.Notification, 2, Fennorix.BPM.Mvc.Site.Properties.Resources.Notification);
            AddGroup(Search.DesignTime.Timeout, 3, Fennorix.BPM.Mvc.Site.Properties.Resources.Timeout);

            // Position counter: Id gets 0, Description 1, Container 2, item type 3, executable-by
            // 4, parameters 5, items scope 6, scope checkbox 7, empty notification field 8, queue
            // path 9, notification radio 10, time editor 11, timeout checkbox 12.
            int id = 0;

            // The header property takes no position, so the counter is not advanced here.
            this.AddHeaderProperty(model.Name);

            this.AddIdProperty(model.Id, id++);
            this.AddDescriptionProperty(model.Description, id++);

            this.AddContainerProperty(model.ContainerId, id++);
            //1
            this.Properties.Add(
                BPMPropertiesHelper.CreateProperty(
                    Search.DesignTime.ItemType,
                    string.Empty,
                    Search.DesignTime.General,
                    id++,
                    ItemScope.ReadOnly,
                    ((TemplateItemType)model.ItemType).ToString()));

            // An empty ExecutableBy skips the backend lookup and uses a user model with an empty
            // GUID and empty name, so the required selector starts blank.
            var modelExecutableBy = model.ExecutableBy != Guid.Empty ? BackendActions.Instance.GetUser(model.ExecutableBy) : new Qframework.Web.Mvc.SimpleUserModel(Guid.Empty, string.Empty);

            this.Properties.Add(
                PropertiesHelper.CreateUserSelectProperty(
                    Search.DesignTime.ExecutableBy,
                    Resources.ExecutableBy + ":",
                    Search.DesignTime.General,
                    modelExecutableBy,
                    SecurityMemberViewHelper.GetMemberDescriptionBySimpleUser(modelExecutableBy),
                    id++,
                    ItemScope.Required)
                );

            //3
            var parametersProp = BPMPropertiesHelper.CreateParametersTableProperty(
                        groupName: Search.DesignTime.Parameters,               
                        name: Search.DesignTime.Parameters,
                        propertyName: string.Empty,
                        position: id++,                        
                        scope: ItemScope.Editable,
                        initialValue: model.Parameters);

            // With no stored scope, a fresh scope model supplies the four scope values for the
            // editor, while the checkbox below still starts unchecked because it tests model.Scope
            // itself.
            var interactionScopeModel = model.Scope ?? new TemplateInteractionScopeModel();

            //4
            var itemsScopeModel = BPMPropertiesHelper.CreateItemsScopeProperty(
                        groupName: Search.DesignTime.Parameters,
                        name: Search.DesignTime.Right,                        
                        propertyName: string.Empty,                        
                        position: id++,
                        scope: ItemScope.Required,
                        attachmentScope: interactionScopeModel.AttachmentScope,
                        dataScope: interactionScopeModel.DataScope,
                        rolesScope: interactionScopeModel.RolesScope,
                        commentsScope: interactionScopeModel.CommentsScope,
                        showManualSteps: false,
                        containerFlowId: model.ContainerId
                        );

            // The checkbox value is the text of a bool, "True" when the model has a scope and
            // "False" otherwise.
            var scopeprop = BPMPropertiesHelper.CreateComplexCheckBoxProperty(
                        Search.DesignTime.RightEnable,
                        Resources.AllowFlowInfoAccess,
                        Search.DesignTime.Parameters,
                        id++,
                        ItemScope.Editable, false, true)
                        .AndApply(x => x.Value = ((model.Scope != null)).ToString()) as BPMComplexCheckboxModel;

            // Checking leaves the subcomponent usable; unchecking blocks it and, with
            // HideSubcomponentOnBlock, hides it instead of showing it read-only.
            scopeprop.BlocksOnCheck = false;
            scopeprop.BlocksOnUnCheck = true;
            scopeprop.HideSubcomponentOnBlock = true;
            scopeprop.ShowBlockedSubComponentReadOnly = false;


            // The items-scope editor is never added to Properties directly; it reaches the panel
            // only through this checkbox, which is why SetReadOnlyMode looks inside checkbox
            // subcomponents.
            scopeprop.Subcomponent = itemsScopeModel;

            //notifications
            var notificationOptions = new List<SelectListItem>();
            // True when there is no notification or its QueuePath is null or empty; it selects the
            // None option, and its negation selects the Msmq option.
            var onMsmqIsChecked = (model.Notification == null) || String.IsNullOrEmpty(model.Notification.QueuePath);

            notificationOptions.Add(
                new SelectListItem() { Value = Search.DesignTime.None, Text = Resources.NotNotify, Selected = onMsmqIsChecked }
             );

            notificationOptions.Add(
                new SelectListItem() { Value = Search.DesignTime.Msmq, Text = Resources.MsmqNotify, Selected = !onMsmqIsChecked }
            );

            //emlProp
            var emlProp = PropertiesHelper.CreateProperty(
                    name: Search.DesignTime.TableUndefinedDefaultValueCode,
                    propertyName: string.Empty,
                    groupName: Search.DesignTime.Notification,
                    position: id++,
                    scope: ItemScope.ReadOnly,
                    value: string.Empty,
                    nameTypeDescription: string.Empty,
                    type: string.Empty,
                    configurationPath: string.Empty);
            
            
            // The stored queue path is shown only for Queue-type notifications; any other
            // notification type starts with an empty path.
            var msmqSelected = (model.Notification != null) && (model.Notification.NotificationType == BotNotificationType.Queue);
            var queuePathProp = BPMPropertiesHelper.CreateProperty(
                    name: Search.DesignTime.QueuePath,
                    propertyName: Resources.QueuePath,
                    groupName: Search.DesignTime.Notification,
                    position: id++,
                    scope: ItemScope.Editable,
                    value: msmqSelected ? model.Notification.QueuePath : string.Empty);
            // The queue path editor takes its configuration path from application settings.
            queuePathProp.ConfigurationPath = this.AppSettings.MsmqEvaluationExpressionPath;
                


            // Keys match the option values above, so each radio choice maps to the property it
            // reveals: None to the empty field, Msmq to the queue path.
            Dictionary<string, PropertyModel> notificationDependencies = new Dictionary<string, PropertyModel>()
            {
                { Search.DesignTime.None, emlProp },
                { Search.DesignTime.Msmq , queuePathProp }
            };

            // The radio value is Msmq whenever a notification object exists, whatever its type or
            // queue path, and None only when Notification is null.
            var notificationsComplexProp = BPMPropertiesHelper.CreateComplexRadioButtonProperty(
                name: Search.DesignTime.NotificationMode,
                propertyName: string.Empty,
                groupName: Search.DesignTime.Notification,
                position: id++,
                scope: ItemScope.Editable)
                .AndApply(x => x.Value = model.Notification != null ? Search.DesignTime.Msmq : Search.DesignTime.None)
                as BPMComplexRadioButtonListModel;

            // The radio property uses the bots configuration path from application settings, while
            // its queue path subcomponent uses the MSMQ path set above.
            notificationsComplexProp.ConfigurationPath = this.AppSettings.BotsConfigurationPath;
            notificationsComplexProp.Subcomponents = notificationDependencies;
            notificationsComplexProp.ListOptions = notificationOptions;

            //timeout

            var enableTimeoutPropValue = (model.Timeout != null).ToString();

            // The enable flag was taken before this default is written, so a bot without a timeout
            // still shows the checkbox unchecked. The model passed in is changed in place.
            if (model.Timeout == null)
            {
                // Default is a relative timeout of 60000 ms (600,000,000 ticks, one minute), shown
                // in minutes.
                model.Timeout = new TimeInfo(TimeInfoType.Relative, DateTime.UtcNow, new TimeSpan(TimeSpan.TicksPerMillisecond * 60000), false, Guid.Empty, TimeUnit.Minutes);
            }

            var timeInfoProperty = BPMPropertiesHelper.CreateTimeInfoProperty(
                name: Search.DesignTime.TimeEvaluationExpresion,
                propertyName: string.Empty,
                groupName: Search.DesignTime.Timeout,
                position: id++,
                scope: ItemScope.Editable,
                containerFlowId: model.ContainerId,
                valueToEvaluate: model.Timeout,
                valueToEvaluateIsDateTime: false,
                availableUnits: TimeUnit.Days,
                showMinutesPeriodOnHTML: false);


            var enableTimeoutProp = BPMPropertiesHelper.CreateComplexCheckBoxProperty(
                        Search.DesignTime.TimeOut,
                        Resources.EnableTimeOut,
                        Search.DesignTime.Timeout,
                        id++,
                        ItemScope.Editable, false, true)
                        .AndApply(x => x.Value = enableTimeoutPropValue) as BPMComplexCheckboxModel;

            timeInfoProperty.RemoveIfNull = true;
            // As with the scope checkbox, the time editor is reachable only as this checkbox's
            // subcomponent.
            enableTimeoutProp.Subcomponent = timeInfoProperty;

            // These four are appended after the properties added earlier; each carries the
            // position it was given when created.
            this.Properties.Add(parametersProp);
            this.Properties.Add(scopeprop);

            this.Properties.Add(notificationsComplexProp);

            this.Properties.Add(enableTimeoutProp);

        }

        #region "Overrides"
        /// <summary>
        /// Lowers every property above Selectable to Selectable, walking one level into checkbox
        /// subcomponents and one more into their time or items-scope children.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            this.AllowSave = false;

            foreach (var p in this.Properties)
            {
                // The comparison relies on ItemScope's numeric order: values above Selectable are
                // lowered, values at or below it are kept.
                if (p.Scope > ItemScope.Selectable)
                {
                    p.Scope = ItemScope.Selectable;
                }

                if (p is BPMComplexCheckboxModel) {
                    var complexprop = p as BPMComplexCheckboxModel;

                    // Nested children are visited only when the subcomponent itself was above
                    // Selectable; if it was already Selectable or lower, its children keep their
                    // scopes.
                    if ((complexprop.Subcomponent != null) && (complexprop.Subcomponent.Scope > ItemScope.Selectable))
                    {
                        complexprop.Subcomponent.Scope = ItemScope.Selectable;

                        //if timeout is a subcomponent
                        if (complexprop.Subcomponent is TimeInfoPropertyModel) {
                            // The time editor keeps its parts in a dictionary; only the values are
                            // adjusted.
                            foreach (var complexsubprop in ((TimeInfoPropertyModel)complexprop.Subcomponent).Subcomponents.Values) {
                                
                                if (complexsubprop.Scope > ItemScope.Selectable) {
                                    complexsubprop.Scope = ItemScope.Selectable;
                                }
                            }
                        }
                        //if interaction scope is a subcomponent
                        else if (complexprop.Subcomponent is ItemsScopeModel) {
                            foreach (var complexsubprop in ((ItemsScopeModel)complexprop.Subcomponent).SubcomponentModels)
                            {

                                if (complexsubprop.Scope > ItemScope.Selectable)
                                {
                                    complexsubprop.Scope = ItemScope.Selectable;
                                }
                                // A nested checkbox is set to None even after being lowered to
                                // Selectable just above, and even if its scope was already lower.
                                if ((complexsubprop is BPMComplexCheckboxModel))
                                {
                                    complexsubprop.Scope = ItemScope.None;
                                }
                            }
                        }
                    }

                }
                // The parameters table is found by name; the as cast passes null to the helper if
                // that property is not a TablePropertyModel.
                if (p.Name == Search.DesignTime.Parameters)
                {
                    BPMPropertiesHelper.SetReadonlyParametersTableProperty(p as TablePropertyModel);
                }
            }
        }
        #endregion
    }
}
