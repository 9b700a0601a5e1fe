/*
 * Translates between the custom qflowbpmn vocabulary and standard BPMN. A regex pass over
 * serialized graph XML renames custom element tags to standard ones and records the original name
 * on each opening tag. A separate lookup maps a prefixed step type, plus an event definition for
 * some events, to a fixed template step class Guid. Template-version export is forwarded to
 * BpmnXmlHelper together with a caller-supplied step class provider. The methods share no state.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

namespace Fennorix.Bpmn.Utils
{
    /// <summary>
    /// Callback that callers hand to TemplateVersionToBpmnXml; this class only passes it on to
    /// BpmnXmlHelper.
    /// </summary>
    public delegate List<TemplateStepClassResponse.TemplateClass> GetStepClasses(bool isBpmn);
    public static class GraphXmlHelper
    {
        /// <summary>
        /// Perform a Regex search-and-replace on the XML to convert FennorixBPMN step types to standard BPMN
        /// </summary>
        public static string FennorixBPMNToStandardBPMN(XmlDocument graphXml)
        {
            // Opening tags keep the original custom type in a fennorixType attribute so it can be
            // recovered later. A closing tag has no attributes, so any match containing "/" is
            // treated as closing. The separating whitespace or ">" consumed by the match is
            // replaced by a trailing space or ">" in the output.
            return Regex.Replace(graphXml.OuterXml,
                @"\<(\/?)qflowbpmn:(?<type>.*?)(\s|\>)",
                m => m.Value.Contains("/")
                    ? "</" + GetBpmnDefinitionType(m.Groups["type"].Value) + ">"
                    : "<" + GetBpmnDefinitionType(m.Groups["type"].Value) + " fennorixType=\"" + m.Groups["type"].Value + "\"" + (m.Groups[2].Value == ">" ? ">" : " "));
        }

        /// <summary>
        /// Maps a custom tag name to its standard name with case-sensitive matching. For example,
        /// &lt;qflowbpmn:mailTask id="a"&gt; becomes &lt;sendTask fennorixType="mailTask"
        /// id="a"&gt; and its closing tag becomes &lt;/sendTask&gt;. The names formulaTask and
        /// userNotificationTask, and any unknown name, become task.
        /// </summary>
        private static string GetBpmnDefinitionType(string value)
        {
            switch (value)
            {
                case "mailTask":
                    return "sendTask";
                case "asyncServiceTask":
                    return "serviceTask";
                case "formulaTask":
                case "userNotificationTask":
                default:
                    return "task";
            }
        }

        /// <summary>
        /// Look up activity classes by fennorixType, but also return a subclass of event steps by eventDefinitionType
        /// </summary>
        public static Guid GetTemplateStepClass(string stepType, string eventDefinitionType)
        {
            // Expects a prefix:Name value in which the prefix selects the standard or the custom
            // table; comparisons are exact and case-sensitive, so bpmn:serviceTask matches
            // nothing, and a bare bpmn or qflowbpmn with no colon throws IndexOutOfRangeException
            // on the index instead of the not-supported exception.
            var stepTypeParts = stepType.Split(':');
            if (stepTypeParts[0] == "bpmn")
            {
                if (stepTypeParts[1] == "ServiceTask") return new Guid("EC77BA3A-A703-4608-9809-38C5E39293B0");
                if (stepTypeParts[1] == "CallActivity") return new Guid("DA0D6D1F-022F-4AFA-AEFB-4F8966649A9D");
                if (stepTypeParts[1] == "ScriptTask") return new Guid("801E43E4-EAC0-4749-ADEC-147C9E5A8C24");
                if (stepTypeParts[1] == "SubProcess") return new Guid("7EC9DC75-2470-4587-9E4B-9AF47398B5A8");
                if (stepTypeParts[1] == "UserTask") return new Guid("636D110F-0277-4CBB-9D81-D4EE38C9873D");
                // Event types choose a subclass by eventDefinitionType: here
                // bpmn:TimerEventDefinition gives the first Guid and any other value, null
                // included, gives the second. EndEvent with bpmn:TerminateEventDefinition and
                // IntermediateThrowEvent with bpmn:SignalEventDefinition follow the same pattern.
                if (stepTypeParts[1] == "IntermediateCatchEvent") return eventDefinitionType == "bpmn:TimerEventDefinition"
                            ? new Guid("E6BABA14-45B5-4D76-846E-A4FA4D5994E5")
                            : new Guid("014046D5-775E-413E-943B-29145835E6FA");
                if (stepTypeParts[1] == "EndEvent") return eventDefinitionType == "bpmn:TerminateEventDefinition"
                            ? new Guid("6460FD7E-4763-4951-B886-5705257286DB")
                            : new Guid("DA487400-7393-4892-A6FB-27E605333473");
                if (stepTypeParts[1] == "IntermediateThrowEvent") return eventDefinitionType == "bpmn:SignalEventDefinition" 
                            ? new Guid("75B892FC-E2BC-4F5B-BEF8-7512B94C2309") 
                            : new Guid("1F16AE27-D2FA-4680-B36A-214E64D5FB3F");
                if (stepTypeParts[1] == "StartEvent") return new Guid("3FECC993-74D6-47E6-A656-CBB0FFDEE215");
                if (stepTypeParts[1] == "ExclusiveGateway") return new Guid("4FADFE9D-4DED-411A-9B7E-5B6A9401D073");
                if (stepTypeParts[1] == "InclusiveGateway") return new Guid("FDC90524-A634-49CA-8547-6962EE673AC7");
                if (stepTypeParts[1] == "ParallelGateway") return new Guid("284D88D9-42EF-46E9-8A9C-007335F400CC");
                if (stepTypeParts[1] == "Group") return new Guid("1BA9F5C0-93A0-460B-8F8B-62B2F696B247");
                if (stepTypeParts[1] == "DataObjectReference") return new Guid("DB9BB73D-E878-47BA-8401-0678B00DE793");
                if (stepTypeParts[1] == "DataStoreReference") return new Guid("B7F78A18-AD4B-43CC-B492-8C0A5AE4F7A6");
                if (stepTypeParts[1] == "TextAnnotation") return new Guid("9B557FE2-1B3E-435C-BD7F-029FAEAA803A");
                // Unknown names under either prefix, and any other prefix, all end in a plain
                // Exception with the same message.
                throw new Exception("Not supported step type yet");
            }
            if (stepTypeParts[0] == "qflowbpmn")
            {
                // These elements are specific to FennorixBPMN
                if (stepTypeParts[1] == "AsyncServiceTask") return new Guid("CD494E22-3198-4E36-A473-F454D0DEB1D1");
                // Custom names here are PascalCase, unlike the camelCase tag names that
                // GetBpmnDefinitionType matches, so each lookup needs its own spelling.
                if (stepTypeParts[1] == "FormulaTask") return new Guid("BE665563-92FF-4A3B-8991-77C325A30685");
                if (stepTypeParts[1] == "UserNotificationTask") return new Guid("F5CE371D-10E6-4A60-AA7A-8B156C073842");
                if (stepTypeParts[1] == "MailTask") return new Guid("9F12FFDE-20EC-4C2B-82F4-B5577EEDCCC2");
                throw new Exception("Not supported step type yet");
            }
            throw new Exception("Not supported step type yet");
        }

        /// <summary>
        /// Forwards the call unchanged and passes getStepClasses through so that BpmnXmlHelper can
        /// resolve step classes.
        /// </summary>
        public static XDocument TemplateVersionToBpmnXml(PackageMessage version, GetStepClasses getStepClasses)
        {
            return BpmnXmlHelper.TemplateVersionToBpmnXml(version, getStepClasses);
        }
    }
}
