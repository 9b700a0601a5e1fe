using System;
using Qframework.Common;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    [Serializable]
    public class DataDomain : ProjectItem
    {
        public ControlType ControlType { get; set; }

        /// <summary>
        /// Set to object when the stored type name cannot be resolved.
        /// </summary>
        public Type DataType { get; set; }

        public DataSourceType DataSourceType { get; set; }
    }
}
