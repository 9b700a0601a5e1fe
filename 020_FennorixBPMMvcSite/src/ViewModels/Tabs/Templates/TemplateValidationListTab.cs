/*
 * Builds the validations tab of a template. The constructor sets the "validations" module name and
 * the Validation tab type, then a table is created and filled with one row per validation. Only
 * Name and Description are visible. Id and ContainerId are hidden columns, and Info is in the row
 * data with no column at all.
 */
using System.Collections.Generic;
using System.Linq;

using Fennorix.BPM.Mvc.Models.SolutionTree;

using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public class TemplateValidationListTab : TabList
    {
        public TemplateValidationListTab(List<TemplateValidationModel> validations, System.Guid containerId, bool isReadonly, PackageBaseModel packageBase) :
            base(containerId, isReadonly, packageBase)
        {
            // These are set before CreateTemplateValidationTable runs, so they are in place when
            // the base class builds the table.
            ModuleName = "validations";
            TabType = TabType.Validation;
            CreateTemplateValidationTable(isReadonly, validations);
        }

        protected override List<ColumnModel> GetTableColumns()
        {
            var list = new List<ColumnModel>();

            list.Add(CreateStateColumn());
            list.Add(CreateHiddenColumnModel("Id"));
            list.Add(CreateHiddenColumnModel("ContainerId"));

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
                    Title = Qframework.Web.Mvc.Properties.Resources.Description
                });

            return list;
        }

        private void CreateTemplateValidationTable(bool isReadOnly, List<TemplateValidationModel> validations)
        {
            var table = CreateTable("TemplateValidationTable", "Id,ContainerId", 0, isReadOnly);

            // Null becomes an empty list because CreateTemplateValidationData enumerates without a
            // null check; an empty list gives a table with no rows.
            validations = validations ?? new List<TemplateValidationModel>();
            table.DataList = CreateTemplateValidationData(validations);

            Properties.Add(table);

        }

        private List<Dictionary<string, object>> CreateTemplateValidationData(List<TemplateValidationModel> validations)
        {
            // Id and ContainerId fill the two fields named in the CreateTable call, so every row
            // carries both.
            return validations.Select(x => new Dictionary<string, object>()
            {
                { "ContainerId", x.ContainerId },
                { "Description", x.Description },
                { "Id", x.Id },
                { "Name", x.Name },
                { "Info", x.Info }
            }).ToList();
        }
    }
}
