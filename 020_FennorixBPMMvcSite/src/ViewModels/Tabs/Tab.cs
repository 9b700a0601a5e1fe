/*
 * Holds what a tab view model carries on top of SimpleFormModel: the owning container's id, the
 * package resource it shows, read-only, preview and type flags, and an optional temporary id. The
 * constructor sets only the container id, the read-only flag and the package. TabType, IsPreview
 * and TempId keep their defaults (zero, false, null) until a caller assigns them through the
 * properties.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs
{
    using Models.SolutionTree;
    using Qframework.Web.Mvc.Models;
    using System;

    public class Tab : SimpleFormModel
    {
        private Guid containerId;
        private TabType tabType;
        private PackageBaseModel packageBase;
        private bool isReadonly;
        private bool isPreview;
        private Guid? tempId;

        public Tab(Guid containerId, bool readOnly, PackageBaseModel resource)
        {
            this.containerId = containerId;
            this.isReadonly = readOnly;
            this.packageBase = resource;
        }

        public Guid ContainerId
        {
            get { return containerId; }
            set { containerId = value; }
        }

        public Fennorix.BPM.Mvc.Site.ViewModels.Tabs.TabType TabType
        {
            get { return tabType; }
            set { tabType = value; }
        }

        public PackageBaseModel PackageBase
        {
            get { return packageBase; }
            set { packageBase = value; }
        }

        public bool IsReadonly
        {
            get { return isReadonly; }
            set { isReadonly = value; }
        }

        public bool IsPreview
        {
            get { return isPreview; }
            set { isPreview = value; }
        }

        public Guid? TempId
        {
            get { return tempId; }
            set { tempId = value; }
        }
    }
}
