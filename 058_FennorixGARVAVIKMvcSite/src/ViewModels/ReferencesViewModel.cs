/*
 * Builds a panel that lists what references a member within a node. Unlike the other panels, it
 * fills local property and group collections and assigns them to Properties and Groups at the end,
 * replacing whatever they held before. The node and member ids travel as collapsed string
 * properties. A combo box picks the reference category, and a table titled for groups containing
 * the member is added without columns or data.
 */
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Generators;
using Qframework.Web.Mvc.Generators.CustomProperties;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.GARVAVIK.Mvc.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    public class ReferencesViewModel : SimpleFormModel
    {
        public ReferencesViewModel(Guid nodeId, Guid memberId, string memberName)
        {
            AllowCollapse = false;
            ShowExpanded = true;
            HeaderPropertyName = GARVAVIKPropertyName.MainForm.ToString();
            HeaderIconClass = "fa-search-plus";
            // pid numbers the five properties 0 to 4 in the order they are added: node id, member
            // id, title, combo box, table.
            int pid = 0;

            List<PropertyModel> properties = new List<PropertyModel>();

            Dictionary<string, FormGroupModel> groups = new Dictionary<string, FormGroupModel>();
            groups.Add(WebCorePropertyName.Group.ToString(), new FormGroupModel(-1, WebCorePropertyName.Group.ToString()));
            groups.Add(GARVAVIKPropertyName.TableGroup.ToString(), new FormGroupModel(0, GARVAVIKPropertyName.TableGroup.ToString()));

            // Guid.ToString() gives the default hyphenated 36-character form, so any code reading
            // this property back gets that string.
            properties.Add(PropertiesHelper.CreateProperty(GARVAVIKPropertyName.NodeId.ToString(), "", GARVAVIKPropertyName.TableGroup.ToString(), pid++, ItemScope.Collapsed, nodeId.ToString()));
            properties.Add(PropertiesHelper.CreateProperty(GARVAVIKPropertyName.MemberId.ToString(), "", GARVAVIKPropertyName.TableGroup.ToString(), pid++, ItemScope.Collapsed, memberId.ToString()));
            properties.Add(PropertiesHelper.CreateProperty(GARVAVIKPropertyName.MainForm.ToString(), String.Empty, WebCorePropertyName.Group.ToString(), pid++, ItemScope.Edit, String.Format(Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.ReferencesOf, memberName))
                .With(s => s.HtmlAttributes = new Dictionary<string, object>() { { "data-layout-options", LayoutMode.AsColumn.ToString() } }));
            // The label gets a trailing colon. The options come from the virtual
            // GetReferenceOptions, so a subclass can replace the list without touching the
            // constructor.
            properties.Add(PropertiesHelper.CreateComboBoxProperty(GARVAVIKPropertyName.ReferencesIn.ToString(), Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.ReferencesIn + ":", GARVAVIKPropertyName.TableGroup.ToString(), GetReferenceOptions(), pid++, ItemScope.Custom, true));

            properties.Add(PropertiesHelper.CreateTableProperty(GARVAVIKPropertyName.GroupTable.ToString(), Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.GroupsWithThisMember + ":", GARVAVIKPropertyName.TableGroup.ToString(), pid++, ItemScope.Edit)
                .With(s => s.ShowPagination = true)
                .With(s => s.ShowSearch = true)
                .With(s => s.EnableDoubleClickForDefaultAction = false)
                );

            // Assigning both collections here replaces, rather than appends to, anything the base
            // class put in Properties and Groups.
            Properties = properties;
            Groups = groups;

            ModuleName = "NodeHierarchyModule";
        }

        /// <summary>
        /// Returns five categories with Group marked Selected. The list is sorted by localized
        /// Text, so the displayed order can change with the resource culture. The Selected flag
        /// stays on the Group item wherever the sort places it.
        /// </summary>
        protected virtual List<SelectListItem> GetReferenceOptions()
        {
            List<SelectListItem> items = new List<SelectListItem>();

            items.Add(new SelectListItem() { Value = ReferenceCategory.Group.ToString(), Text = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.Groups, Selected = true });
            items.Add(new SelectListItem() { Value = ReferenceCategory.FlowRole.ToString(), Text = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.FlowRoles });
            items.Add(new SelectListItem() { Value = ReferenceCategory.ManagedMember.ToString(), Text = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.ManagedMembers });
            items.Add(new SelectListItem() { Value = ReferenceCategory.Permission.ToString(), Text = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.Permissions });
            items.Add(new SelectListItem() { Value = ReferenceCategory.TemplateRole.ToString(), Text = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.TemplateRoles });

            return items.OrderBy(s => s.Text).ToList();
        }
    }
}
