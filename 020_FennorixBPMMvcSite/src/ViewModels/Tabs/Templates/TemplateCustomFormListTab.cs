/*
 * Shows a template's custom forms as a list table. Only the state, Name and Url columns are
 * visible; the other form values travel in hidden columns so each row carries the whole model.
 * AddCustomFormTable builds the table through CreateTable, substitutes an empty list for null,
 * fills DataList through ConvertCustomFormToDictionary and adds the table to the form's
 * Properties.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    using Models.SolutionTree;
    using Fennorix.BPM.Mvc.Properties;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using System.Collections.Generic;
    using System.Linq;

    public partial class TemplateCustomFormListTab : TabList
    {
        protected override List<ColumnModel> GetTableColumns()
        {
            List<ColumnModel> columnsModels = new List<ColumnModel>();
            columnsModels.Add(CreateStateColumn());
            // Unlike in the bot tab, Name is not marked Sortable here, although CreateTable still
            // sets Name ascending as the initial sort.
            columnsModels.Add(new ColumnModel() { Field = "Name", Formatter = "NameFormatter", Title = Qframework.Web.Mvc.Properties.Resources.Name });
            // Url is rendered through UrlFormatter rather than NameFormatter.
            columnsModels.Add(new ColumnModel() { Field = "Url", Formatter = "UrlFormatter", Title = Qframework.Web.Mvc.Properties.Resources.Url });
            columnsModels.Add(CreateHiddenColumnModel("ContainerId"));
            columnsModels.Add(CreateHiddenColumnModel("Id"));
            columnsModels.Add(CreateHiddenColumnModel("ActionName"));
            columnsModels.Add(CreateHiddenColumnModel("AreaName"));
            columnsModels.Add(CreateHiddenColumnModel("ControllerName"));
            columnsModels.Add(CreateHiddenColumnModel("Description"));
            columnsModels.Add(CreateHiddenColumnModel("IsArea"));
            columnsModels.Add(CreateHiddenColumnModel("IsMvc"));
            columnsModels.Add(CreateHiddenColumnModel("ViewName"));
            columnsModels.Add(CreateHiddenColumnModel("CustomFormTypes"));
            return columnsModels;
        }

        private void AddCustomFormTable(bool isReadonly, List<TemplateCustomFormModel> customForms)
        {
            // Table "CustomForms" with tab order 0, grouped under the ListGroupName constant so
            // the View or Edit and Copy actions apply to its rows.
            var table = this.CreateTable("CustomForms", listGroupName, 0, isReadonly);
            // Replacing null with an empty list keeps the Select in the conversion from failing
            // and yields a table without rows.
            customForms = customForms ?? new List<TemplateCustomFormModel>();
            table.DataList = this.ConvertCustomFormToDictionary(customForms);
            Properties.Add(table);
        }

        /// <summary>
        /// Produces one dictionary per form, holding all twelve model values under the same names
        /// as the column Fields, including values shown only in hidden columns; adding a column
        /// needs a matching key here.
        /// </summary>
        private List<Dictionary<string, object>> ConvertCustomFormToDictionary(List<TemplateCustomFormModel> customForms)
        {
            return customForms.Select(x => new Dictionary<string, object>
            {
                { "ActionName", x.ActionName },
                { "AreaName", x.AreaName },
                { "ContainerId", x.ContainerId },
                { "ControllerName", x.ControllerName },
                { "Description", x.Description },
                { "Id", x.Id },
                { "IsArea", x.IsArea },
                { "IsMvc", x.IsMvc },
                { "Name", x.Name },
                { "Url", x.Url },
                { "ViewName", x.ViewName },
                { "CustomFormTypes", x.CustomFormTypes },
            }).ToList<Dictionary<string, object>>();
        }
    }
}
