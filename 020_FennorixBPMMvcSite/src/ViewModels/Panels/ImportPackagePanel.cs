/*
 * Builds the panel for importing a file into a named package. The constructor sets the module and
 * header data, then adds properties in a fixed order with propertyCount starting at 1: file format
 * combo, update-existing checkbox, fix-missing checkbox, import button, package id and a results
 * table. Each helper receives its order index by value, so increments inside the helpers do not
 * affect the constructor's counter. BPMN is offered as a format only when allowsBpmn is true.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Resources = Fennorix.BPM.Mvc.Site.Properties.Resources;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class ImportPackagePanel : BPMPanel
    {
        public ImportPackagePanel(Guid packageId, bool allowsBpmn, string packageName)
        {
            // Traced order: format 1, update existing 2, fix missing 3, import button 4, package
            // id 5, records grid 6.
            int propertyCount = 1;
            this.ModuleName = "SolutionImportation";
            this.HeaderPropertyName = Constants.PROPERTY_VALUE_HEADER;
            this.HeaderIconClass = Constants.PROPERTY_ICON_IMPORT;
            AddHeaderGroupName();
            AddGeneralGroupName();
            AddHeaderProperty(GetImportHeaderText(packageName));
            List<SelectListItem> fileFormat = GetFileFormatOptions(allowsBpmn);
            Add_FormatProperty(fileFormat, propertyCount++);
            Add_UpdateExistingProperty(propertyCount++);
            Add_FixMissingProperty(propertyCount++);
            Add_ImportPackageProperty(propertyCount++);
            AddPackageIdProperty(packageId, propertyCount++);
            Add_RecordsGrid(propertyCount++);
        }


        private List<SelectListItem> GetFileFormatOptions(bool allowsBpmn)
        {
            // JSON is always the first option and carries the native-format label; BPMN can only
            // be appended after it.
            var options = new List<SelectListItem>()
            {
                new SelectListItem(){ Text =Fennorix.BPM.Mvc.Site.Properties.Resources.NativeFormat, Value=ExportFileFormat.JSON.ToString()},
            };
            if (allowsBpmn)
            {
                options.Add(new SelectListItem() { Text = Fennorix.BPM.Mvc.Site.Properties.Resources.BpmnFormat, Value = ExportFileFormat.BPMN.ToString() });
            }
            return options;
        }

        private void Add_FormatProperty(List<SelectListItem> fileFormat, int propertyCount)
        {
            Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateComboBoxProperty(Constants.PROPERTY_FILEFORMAT, $"{ Fennorix.BPM.Mvc.Site.Properties.Resources.Format }:", Constants.GROUP_GENERAL, fileFormat, propertyCount, ItemScope.NonVersionLevel,
                false));
        }

        private void Add_UpdateExistingProperty(int currentGroup)
        {
            // Only group and order are passed here, so scope and initial state come from
            // CreateCheckBoxProperty's defaults. The fix-missing checkbox, by contrast, passes
            // NonVersionLevel and true explicitly.
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty(Constants.PROPERTY_UPDATE, Resources.UpdateExistingParameters, Constants.GROUP_GENERAL, currentGroup++));
        }

        private void Add_FixMissingProperty(int currentNumber)
        {
            Properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateCheckBoxProperty(Constants.PROPERTY_FIXMISSING, Resources.FixMissingReferences, Constants.GROUP_GENERAL, currentNumber++, ItemScope.NonVersionLevel, true));
        }

        private string GetImportHeaderText(string packageName)
        {
            // The package name fills the placeholder in the ImportInPackage resource format
            // string.
            return String.Format(Resources.ImportInPackage, packageName);
        }

        private void Add_ImportPackageProperty(int currentGroup)
        {
            AddButton(Resources.FileAttachment, Resources.Import, currentGroup++);
        }

        private void Add_RecordsGrid(int currentGroup)
        {
            // Import results table with an icon column and a name column, each using a named
            // formatter. Sorting is off on both columns and the header row is hidden.
            TablePropertyModel existingResultsProperty = BPMPropertiesHelper.CreateTableProperty(Constants.PROPERTY_IMPORT_RECORDS, Resources.Import, Constants.GROUP_GENERAL, currentGroup, ItemScope.NonVersionLevel);
            existingResultsProperty.Columns = new List<ColumnModel>()
            {
                new ColumnModel{ Field="Icon", Formatter="IconFormatter", Align="center", Sortable=false},
                new ColumnModel{ Field="Name", Formatter="RecordInfoFormatter", Sortable=false},

            };
            existingResultsProperty.ShowHeader = false;
            Properties.Add(existingResultsProperty);
        }
    }
}
