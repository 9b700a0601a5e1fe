/*
 * Builds the export dialog for one package by filling the panel's property list in a fixed order.
 * The constructor sets the header and the general group, then adds the file name field, the format
 * combo only for BPMN packages, the recursive checkbox only when recursion is allowed, the
 * compress checkbox, the Export button and the package id. A running index gives each added item
 * the next position, so optional items leave no gaps in the order.
 */
using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class SimpleExportPackagePanel : BPMPanel
    {
        public SimpleExportPackagePanel(Guid packageId, string packageName, bool isBPMN, bool allowsRecursive)
        {
            ModuleName = "Export";
            HeaderPropertyName = "ExportPackage";
            HeaderIconClass = "fa-cog";
            AddHeaderGroupName();
            AddGeneralGroupName(string.Empty, true);
            AddNameProperty(packageName);
            // Numbering starts at 1 and only included items use up a position. For example, with
            // isBPMN false and allowsRecursive true: file name 1, recursive 2, compress 3, button
            // 4, package id 5.
            var index = 1;
            CreateOutputPropertyForFileName(packageName, index++);
            if (isBPMN)
                CreateFormatProperty(index++);
            if (allowsRecursive)
                CreateChildRecursiveProperty(index++);
            CreateCompressProperty(index++);
            CreateExportButton(index++);
            // The package id is added last, so it takes the current index without incrementing it.
            AddPackageIdProperty(packageId, index);
        }

        protected void AddNameProperty(string packageName)
        {
            // The header reads as the Export resource, the column separator and then the package
            // name.
            AddHeaderProperty(Resources.Export + Constants.COLUMN_SEPARATOR + packageName, ItemScope.Group, true);
        }

        private void CreateOutputPropertyForFileName(string packageName, int index)
        {
            // The required file name field starts out holding the package name.
            Properties.Add(PropertiesHelper.CreateProperty("FileName", Resources.FileName + Constants.COLUMN_SEPARATOR, Constants.GENERAL_GROUP_NAMES, index, ItemScope.Required, packageName,
                    string.Empty, string.Empty, string.Empty));
        }

        private void CreateExportButton(int index)
        {
            AddButton("Export", Resources.Export, index);
        }

        private void CreateFormatProperty(int index)
        {
            // The Native option is listed first, then Bpmn. Each option's value is the enum member
            // name from ToString.
            List<SelectListItem> dataValuesTriggers = new List<SelectListItem>();
            dataValuesTriggers.Add(new SelectListItem
            {
                Text = Resources.NativeFormat,
                Value = ExportFileFormat.Native.ToString(),
            });
            dataValuesTriggers.Add(new SelectListItem
            {
                Text = Resources.BpmnFormat,
                Value = ExportFileFormat.Bpmn.ToString()
            });

            // A null selected value means neither format is chosen in advance.
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("FileFormat", Resources.Format, Constants.GENERAL_GROUP_NAMES, dataValuesTriggers, index, ItemScope.Mandatory, false, null, string.Empty, string.Empty));
        }

        private void CreateChildRecursiveProperty(int index)
        {
            // This is a mandatory checkbox with no initial value, like the Compress checkbox below
            // it.
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty("Recursive", Resources.ExportChildsRecursive, Constants.GENERAL_GROUP_NAMES, index, ItemScope.Mandatory, null, string.Empty));
        }

        private void CreateCompressProperty(int index)
        {
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty("Compress", Resources.Compress, Constants.GENERAL_GROUP_NAMES, index, ItemScope.Mandatory, null, string.Empty));
        }
    }
}
