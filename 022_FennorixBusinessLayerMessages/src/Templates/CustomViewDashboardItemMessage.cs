/*
 * Serializable dashboard item message that adds a view identifier and a personal flag to the
 * inherited fields; the property setters store values unchecked.
 */
using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class CustomViewDashboardItemMessage : CustomDashboardItemMessage
    {
        /// <summary>
        /// Until it is set, viewId stays Guid.Empty and isPersonal stays false, and callers cannot
        /// tell that apart from an explicit assignment.
        /// </summary>
        private Guid viewId;
        private bool isPersonal;
        public Guid ViewId
        {
            get
            {
                return viewId;
            }
            set
            {
                viewId = value;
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
