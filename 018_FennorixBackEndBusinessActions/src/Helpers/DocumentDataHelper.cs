/*
 * Links flow data values of document controls to attachment messages. GetDocumentDataValue builds
 * a document value from an attachment's id, version and name, and the DocumentDataRegex pattern
 * parses values back. The two GetFlowDataAttachments overloads parse each value and keep the
 * attachment whose id and version both match. The flow overload gathers these results over every
 * document-type data item of the flow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Fennorix.BusinessLayer.Flows;
using Fennorix.DataLayer;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common;

namespace Fennorix.BackEnd.BusinessActions.Helpers
{
    public class DocumentDataHelper
    {
        private static readonly string DocumentDataRegex = Strings.DocumentDataRegex;

        public static List<AttachmentMessageBase> GetFlowDataAttachments(FlowData flowData, List<AttachmentMessageBase> attachments)
        {
            // Non-document data returns a new empty list rather than null, so callers can pass the
            // result straight to AddRange.
            if (flowData.TemplateData.ControlType != ControlType.Document)
            {
                return new List<AttachmentMessageBase>();
            }

            var themAttachments = new List<AttachmentMessageBase>();
            foreach (var flowDataInstance in flowData.Values.Where(a => !string.IsNullOrEmpty(a.Value)))
            {
                var flowDataAttachmentId = GetAttachmentId(flowDataInstance.Value);
                var flowDataAttachmentVersion = GetAttachmentVersion(flowDataInstance.Value);
                // A value with no matching id and version pair is skipped. A value that does not
                // parse makes GetAttachmentId or GetAttachmentVersion throw, which ends the whole
                // call.
                var attachment = attachments.FirstOrDefault(a => a.Id == flowDataAttachmentId && a.VersionNumber == flowDataAttachmentVersion);

                if (attachment != null)
                {
                    themAttachments.Add(attachment);
                }
            }

            return themAttachments;
        }

        public static List<AttachmentMessageBase> GetFlowDataAttachments(Flow flow, List<AttachmentMessageBase> attachmentMessages)
        {
            var themAttachments = new List<AttachmentMessageBase>();
            foreach (var flowData in flow.Data.Where(f => f.TemplateData.ControlType == ControlType.Document))
            {
                themAttachments.AddRange(GetFlowDataAttachments(flowData, attachmentMessages));
            }

            return themAttachments;
        }

        public static string GetDocumentDataValue(FlowAttachment attachment)
        {
            // For version 3 and name report.pdf, this yields the id followed by -3-report.pdf.
            return string.Format("{0}-{1}-{2}", attachment.Id, attachment.AttachVersion, attachment.Name);
        }

        public static Guid GetAttachmentId(string dataValue)
        {
            var match = Regex.Match(dataValue, DocumentDataRegex);

            // Group 1 of the match must parse as a Guid, and GetAttachmentVersion below needs
            // group 2 to parse as an int. A failed match or a failed parse throws
            // ArgumentException with no message.
            if (!match.Success || !Guid.TryParse(match.Groups[1].Value, out var result))
            {
                throw new ArgumentException();
            }

            return result;
        }

        public static int GetAttachmentVersion(string dataValue)
        {
            var match = Regex.Match(dataValue, DocumentDataRegex);

            if (!match.Success || !int.TryParse(match.Groups[2].Value, out var result))
            {
                throw new ArgumentException();
            }

            return result;
        }
    }
}
