/*
 * Builds the edit or view form for one tenant as a single general tab of six fields. The
 * constructor adds the fields in a fixed order and numbers them with a shared index. It then
 * switches the whole form to read-only when asked. A tenant whose Id is Guid.Empty is treated as
 * new.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Properties;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using System;
using System.Collections.Generic;
using SAM = Fennorix.SAM.Mvc.Helpers.SAMPropertiesHelper;
using Resources = Fennorix.SAM.Mvc.Site.Properties.Resources;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class TenantPanel : SAMPanel
    {
        #region Fields

        const int orderTab = 0;
        /// <summary>
        /// Stored from the constructor argument, and used again when the form is built: it blanks
        /// the external connection value and decides whether SetReadOnlyMode is called.
        /// </summary>
        bool isReadOnly;

        #endregion

        #region Constructors

        public TenantPanel(TenantModel tenantModel, bool isReadOnly)
        {
            AllowSave = true;
            PanelType = PanelType.Form;
            AddHeaderGroupName();
            AddGeneralGroupName(orderTab, true);

            this.isReadOnly = isReadOnly;

            // Incremented after each use, so the fields get positions 0 to 5: Name 0, Id 1,
            // externalDBConnection 2, UrlDomain 3, Type 4, Active 5.
            int index = 0;
            bool isNew = tenantModel.Id == Guid.Empty;

            PropertyModel propertyName = PropertiesHelper.CreateProperty("Name", Resources.Name + GeneralConstants.Colons, GeneralConstants.GeneralHeader, index++, ItemScope.None,
                                            tenantModel.Name, string.Empty, string.Empty, TooltipsConstants.TenantNamePanelTooltip);

            // Gives the name input an HTML pattern attribute holding the tenant regular
            // expression, so the browser checks the entered name against it before submitting.
            propertyName.HtmlAttributes = new Dictionary<string, object> { { "pattern", RegularExpressions.SAM.Tenant} };
            AddProperty(propertyName);

            // Id and the external connection are hidden fields, so they are posted back with the
            // form. A read-only form is not saved, so it is not given the connection.
            AddProperty(PropertiesHelper.CreateHiddenProperty("Id", GeneralConstants.GeneralHeader, index++, tenantModel.Id.ToString(), TooltipsConstants.TenantId));
            AddProperty(PropertiesHelper.CreateHiddenProperty("externalDBConnection", GeneralConstants.GeneralHeader, index++, isReadOnly ? string.Empty : tenantModel.ExternalDBConnection, TooltipsConstants.TenantTypePanelTooltip));
            AddProperty(PropertiesHelper.CreateProperty("UrlDomain", Fennorix.BusinessLayer.Models.Properties.Resources.UrlDomainForTenant + GeneralConstants.Colons, GeneralConstants.GeneralHeader, index++,
                ItemScope.None, tenantModel.UrlDomain, string.Empty, string.Empty, TooltipsConstants.TenantUrlDomainPanelTooltip));
            // A new tenant has no stored type yet, so the hidden field is seeded with Internal; an
            // existing tenant keeps its own type.
            AddProperty(PropertiesHelper.CreateHiddenProperty(TenantColumns.Type, GeneralConstants.GeneralHeader, index++, isNew ? TenantType.Internal.ToString() : tenantModel.Type.ToString(), TooltipsConstants.TenantTypePanelTooltip));
            AddProperty(PropertiesHelper.CreateCheckBoxProperty(TenantColumns.Active, Resources.Active, GeneralConstants.GeneralHeader, index++, ItemScope.Node,
                            tenantModel.IsActive, TooltipsConstants.TenantIsActivePanelTooltip));

            // Runs last, after all six fields have been added.
            if (isReadOnly)
                SetReadOnlyMode();
        }

        #endregion

        #region Module properties

        public override string ModuleName
        {
            get { return GeneralConstants.ModuleNameLower; }
        }

        public override string HeaderPropertyName
        {
            get { return TenantColumns.Name; }
        }

        public override string HeaderIconClass
        {
            get { return GeneralIcons.Tenant; }
        }

        #endregion
    }
}
