/*
 * Serializable dashboard item message that adds a KPI identifier and a personal flag to the
 * inherited fields, each held in a private field behind an unvalidated get/set property.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// [Serializable] stores the private fields by name, so renaming kpiId or isPersonal changes
    /// the serialized form.
    /// </summary>
    [Serializable]
    public class CustomKpiDashboardItemMessage : CustomDashboardItemMessage
    {
        private Guid kpiId;
        private bool isPersonal;
        public Guid KpiId
        {
            get
            {
                return kpiId;
            }
            set
            {
                kpiId = value;
            }
        }
        public bool IsPersonal
        {
            get
            {
                return isPersonal;
            }
            set
            {
                isPersonal = value;
            }
        }
    }
}
