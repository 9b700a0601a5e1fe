/*
 * Turns an assign-step action into stored XML and back into display text. GetActionInfo takes a
 * TaskActionRequest and writes a small XML document holding the assigned user's id.
 * GetActionDetails later parses that same XML and formats a line naming the assigned user. Both
 * dispatch on the action name and return an empty string for any action other than
 * ActionType.AssignStep, so the writer and the reader must agree on the element names in
 * ActionDetailNames.
 */
using System.IO;
using System.Xml;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.EventHub.Connection.Constants;
using Fennorix.EventHub.Connection.Dtos.Flow;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Helpers
{
    public static class ActionDetailsHelper
    {
        public static string GetActionDetails(string actionName, string actionInfo, System.Guid tenantId, DataAccessContext context)
        {
            // Null or empty stored info returns an empty string before any XML is parsed.
            if (string.IsNullOrEmpty(actionInfo))
            {
                return string.Empty;
            }

            using (XmlReader xmlReader = XmlReader.Create(new StringReader(actionInfo), XmlHelper.GetReaderSettings()))
            {
                return actionName == ActionType.AssignStep ? ReadAssignStepActionDetail(xmlReader, tenantId, context) : string.Empty;
            }
        }

        private static string ReadAssignStepActionDetail(XmlReader xmlReader, System.Guid tenantId, DataAccessContext context)
        {
            // Consumes the root element written by ReadAssignStepActionInfo, leaving the reader on
            // the assigned-user-id element, which is read next with no namespace.
            xmlReader.ReadStartElement();
            var user = new User(new System.Guid(xmlReader.ReadElementContentAsString(ActionDetailNames.AssignStep_AssignedUserId, string.Empty)));
            // The user row is loaded only if a security member with that id exists; otherwise the
            // name is formatted from the User as it was constructed.
            if (DataAdapterFactory.Instance.GetSecurityMemberDataAdapter(tenantId).Exists(user, context))
            {
                DataAdapterFactory.Instance.GetUserDataAdapter(tenantId).Fill(user, context);
            }

            return string.Format(
                ActionDetailFormats.AssignStep_AssignUser,
                Resources.AssignedUser,
                user.Name);
        }

        public static string GetActionInfo(string actionName, object request)
        {
            switch (actionName)
            {
                case ActionType.AssignStep:
                    return ReadAssignStepActionInfo(request);
                default:
                    return string.Empty;
            }
        }

        private static string ReadAssignStepActionInfo(object request)
        {
            var assignTaskRequest = request as TaskActionRequest;

            var stringBuilder = new System.Text.StringBuilder();
            using (var xmlWriter = XmlWriter.Create(stringBuilder, XmlHelper.GetWriterSettings()))
            {
                xmlWriter.WriteStartElement(ActionDetailNames.XmlRoot);
                // Only the first addressee is stored.
                xmlWriter.WriteElementString(ActionDetailNames.AssignStep_AssignedUserId, assignTaskRequest.Addressees[0].ToString());
                xmlWriter.WriteEndElement();
            }

            return stringBuilder.ToString();
        }
    }
}
