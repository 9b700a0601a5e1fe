/*
 * Builds the roles tab of a template. The constructor tags the tab with the "roles" module name
 * and the Role tab type. CreateTemplateRoleTable then fills a table with one dictionary per role.
 * GetTableColumns decides which of those fields appear as columns. Rows carry more fields than the
 * columns declare, so values such as Rule, Label and TabOrder are present in the row data without
 * having a column of their own.
 */
using System.Collections.Generic;
using System.Linq;

using Qframework.Web.Mvc.Models.CustomProperties;

using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Helpers;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public class TemplateRoleListTab : TabList
    {
        public TemplateRoleListTab(List<TemplateRoleModel> roles, System.Guid containerId, bool isReadonly, PackageBaseModel packageBase) :
            base(containerId, isReadonly, packageBase)
        {
            // ModuleName and TabType are assigned before the table is built, so both are already
            // set when CreateTemplateRoleTable calls into the base class.
            ModuleName = "roles";
            TabType = TabType.Role;
            CreateTemplateRoleTable(isReadonly, roles);
        }

        protected override List<ColumnModel> GetTableColumns()
        {
            var list = new List<ColumnModel>();

            list.Add(CreateStateColumn());
            list.Add(CreateHiddenColumnModel("Id"));
            list.Add(CreateHiddenColumnModel("ContainerId"));
            // Members is kept as a hidden column, so its value stays with the row without being
            // displayed.
            list.Add(CreateHiddenColumnModel("Members"));

            list.Add(
                new ColumnModel
                {
                    Field = "Name",
                    Formatter = "formatInput",
                    Title = Qframework.Web.Mvc.Properties.Resources.Name
                });

            list.Add(
                new ColumnModel
                {
                    Field = "Description",
                    Formatter = "formatInput",
                    Title = Qframework.Web.Mvc.Properties.Resources.Description,
                    Visible = true
                });

            // IsMultiUser is stored unconverted in the row and is shown through YesNoFormatter.
            list.Add(
                new ColumnModel
                {
                    Field = "IsMultiUser",
                    Formatter = "YesNoFormatter",
                    Title = Resources.Multivalued,
                    SearchFormatter = true
                });

            return list;
        }

        private void CreateTemplateRoleTable(bool isReadOnly, List<TemplateRoleModel> roles)
        {
            var table = CreateTable("TemplateRoleTable", "Id,ContainerId", 0, isReadOnly);

            // A null role list is replaced by an empty one here, because CreateTemplateRoleData
            // calls Select directly and would throw on null.
            roles = roles ?? new List<TemplateRoleModel>();
            table.DataList = CreateTemplateRoleData(roles);

            Properties.Add(table);
        }

        private List<Dictionary<string, object>> CreateTemplateRoleData(List<TemplateRoleModel> roles)
        {
            // Keys for visible fields must match the column Field names. Restrictions,
            // RestrictsMemberSelection, IsSystem, Rule, TemplateRoleMemberType, Label, TabOrder
            // and ToolTip have no matching column in GetTableColumns.
            return roles.Select(x => new Dictionary<string, object>
            {
                { "ContainerId", x.ContainerId },
                { "Id", x.Id },
                { "Name", x.Name },
                { "Description", x.Description },
                { "Members", x.Members },
                { "Restrictions", x.Restrictions },
                { "IsMultiUser", x.IsMultiUser },
                { "RestrictsMemberSelection", x.RestrictsMemberSelection },
                { "IsSystem", x.IsSystem },
                { "Rule", x.Rule },
                { "TemplateRoleMemberType", x.TemplateRoleMemberType },
                { "Label", x.Label },
                { "TabOrder", x.TabOrder },
                { "ToolTip", x.ToolTip }
            }).ToList();
        }
    }
}
