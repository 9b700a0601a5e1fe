/*
 * Builds the properties panel for a package: a name header, a collapsible general group with the
 * container, id, description and created, modified and checked-out labels, and a collapsible
 * Advanced group with an owner picker and a change-notification checkbox. Every row is added in
 * the constructor, and the shared counter i sets their order. Two private ConvertToString
 * overloads produce the label text: one turns a UTC time and an optional user into one string, and
 * the other applies that to a package's checkout data.
 */
using System;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Fennorix.Mvc.Helpers;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Site;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class PackagePropertiesPanel: BPMPanel
    {
        /// <summary>
        /// The Advanced group is registered under this key, and the owner and notification rows are
        /// placed with it, so all three stay tied to the same group.
        /// </summary>
        protected readonly string AdvancedGroupName = "Advanced";

        public PackagePropertiesPanel (PackageBaseModel model)
        {
            AllowSave = true;

            AddHeaderGroupName();
            AddGeneralGroupName(Resources.General, isCollapsible: true);
            AddGroup(AdvancedGroupName, 1, Resources.Advanced, isCollapsible: true);
            // Running order index: each row after the header takes the next value, so rows show in
            // the order they are added here.
            var i = 0;
            AddHeaderProperty(model.Name, ItemScope.MultiEdit);

			AddContainerProperty(model.Container.Id, i++);
            AddIdProperty(model.Id, i++);
            AddDescriptionProperty(model.Description, i++);

            var createdString = ConvertToString(model.TimeCreated, model.CreatedBy);
            var modifiedString = ConvertToString(model.TimeLastModified, model.ModifiedBy);
            var checkoutString = ConvertToString(model);

            Properties.Add(PropertiesHelper.CreateLabelProperty(Constants.PropertyName.Created, Resources.Created+":", Constants.GroupName.GeneralInfo, i++, ItemScope.GeneralInfo, createdString, string.Empty, string.Empty));
            Properties.Add(PropertiesHelper.CreateLabelProperty(Constants.PropertyName.Modified, Resources.Modified+":", Constants.GroupName.GeneralInfo, i++, ItemScope.GeneralInfo, modifiedString, string.Empty, string.Empty));
            Properties.Add(PropertiesHelper.CreateLabelProperty(Constants.PropertyName.CheckedOut, Resources.CheckedOut+":", Constants.GroupName.GeneralInfo, i++, ItemScope.GeneralInfo, checkoutString, string.Empty, string.Empty));

            // With no owner the picker gets an empty description rather than a lookup result.
            var ownerValue = model.Owner != null ? SecurityMemberViewHelper.GetMemberDescriptionBySimpleUser(model.Owner) : string.Empty; 
            var owner = PropertiesHelper.CreateUserSelectProperty(Constants.PropertyName.Owner, Resources.Owner + ":", AdvancedGroupName, model.Owner, ownerValue, i++);
            // Points the user picker at the package-specific selection action.
            owner.ConfigurationPath = UrlHelper.UserSelectionByPackage.Action;
            Properties.Add(owner);
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty(Constants.PropertyName.NotifyChanges, Resources.NotifyChanges, AdvancedGroupName, i++, itemScope: ItemScope.EditOnly, value: model.NotifyChanges));
        }

        public override string HeaderIconClass => "qfi_package_generic";

        public override string ModuleName => Constants.ModuleName.GeneralInformation;

        public override string HeaderPropertyName => "Name";

        /// <summary>
        /// Converts the UTC time to the user's zone and appends the name between LeftPar and
        /// RightPar only when a user with a non-empty name is given; otherwise the result is just
        /// the time text.
        /// </summary>
        private string ConvertToString(DateTime date, SimpleUserModel user)
        {
            return LocalizeDateTimeZoneHelper.ConvertUTCToUserTimeZone(date).ToString() + ((user != null && !string.IsNullOrEmpty(user.Name)) ? Constants.Characters.LeftPar + user.Name + Constants.Characters.RightPar : string.Empty);
        }

        private string ConvertToString(PackageBaseModel model)
        {
            var result = string.Empty;
            // A checked-out package that lacks a date or user gives an empty label, not the
            // not-checked-out text.
            if (model.CheckoutStatus != CheckoutStatus.NotCheckedOut)
            {
                var date = model.CheckoutDate;
                if (date.HasValue && model.CheckoutBy != null)
                {
                    result = ConvertToString(date.Value, model.CheckoutBy);
                }
            }
            else
            {
                result = Resources.NotCheckedOut;
            }
            return result;
        }
    }
}
