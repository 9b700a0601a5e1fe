using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.Client.Session;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// A solution of the process designer: the packages, templates and versions of the tenant's
    /// package tree on the host the tool is logged on to.
    /// </summary>
    [Serializable]
    public partial class Solution
    {
        public List<SolutionNode> PackageList { get; set; } = new List<SolutionNode>();

        /// <summary>
        /// The package open in the designer.
        /// </summary>
        public static SolutionNode CurrentPackage { get; set; }

        /// <summary>
        /// The package tree under the root, as the host reads it.
        /// </summary>
        public static Solution Load()
        {
            var root = Execute<PackageRequestResponse>("GetPackageTree", SimplePackageRequestResponse.RootPackageRequest);
            return new Solution { PackageList = SolutionNode.Nodes(root) };
        }

        internal static T Execute<T>(string operation, SimplePackageRequestResponse request)
        {
            request.SessionId = ToolSession.Session.SessionId;
            return ToolSession.Dispatcher.ExecuteSync<T>(operation, request);
        }
    }

    [Serializable]
    public abstract class SolutionNode
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public CheckoutStatus CheckoutStatus { get; set; }

        public List<SolutionNode> Subitems { get; set; } = new List<SolutionNode>();

        internal static List<SolutionNode> Nodes(PackageRequestResponse package)
        {
            return (package.SubItems ?? new List<PackageRequestResponse>()).Select(item =>
            {
                SolutionNode node = item is TemplateVersionRequestResponse ? new SolutionVersion()
                    : item is TemplateRequestResponse ? (SolutionNode)new SolutionTemplate() : new SolutionPackage();
                node.Id = item.PackageId;
                node.Name = item.Name;
                node.CheckoutStatus = item.CheckOutBy == Guid.Empty ? CheckoutStatus.CheckedIn
                    : item.CheckOutBy == ToolSession.Session.UserId ? CheckoutStatus.CheckoutByMe : CheckoutStatus.CheckedOut;
                node.Subitems = Nodes(item);
                return node;
            }).ToList();
        }
    }

    [Serializable]
    public class SolutionTemplate : SolutionNode
    {
    }

    /// <summary>
    /// A template version: the designer opens it checked out to the user, saves its graph into the
    /// working copy and checks it in.
    /// </summary>
    [Serializable]
    public class SolutionVersion : SolutionNode
    {
        /// <summary>
        /// The flow events the version handles.
        /// </summary>
        public List<FlowEventType> HandledEvents { get; set; } = new List<FlowEventType>();

        public TemplateVersionRequestResponse Open()
        {
            Solution.Execute<SimplePackageRequestResponse>("CheckOutPackage", new SimplePackageRequestResponse(Id));
            CheckoutStatus = CheckoutStatus.CheckoutByMe;
            Solution.CurrentPackage = this;
            return Solution.Execute<TemplateVersionRequestResponse>("GetPackageTemp", new SimpleTemplateVersionRequestResponse { PackageId = Id });
        }

        /// <summary>
        /// Puts the designer's graph into the working copy.
        /// </summary>
        public void Save(TemplateVersionRequestResponse graph)
        {
            var workingCopy = Solution.Execute<TemplateVersionRequestResponse>("GetPackageTemp", new SimpleTemplateVersionRequestResponse { PackageId = Id });
            workingCopy.Steps = graph.Steps;
            workingCopy.Connections = graph.Connections;
            workingCopy.GraphicConfigurationXml = graph.GraphicConfigurationXml;
            workingCopy.GraphicXml = graph.GraphicXml;
            Solution.Execute<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
        }

        public void CheckIn()
        {
            Solution.Execute<SimplePackageRequestResponse>("CheckInPackage", new PackageRequestResponse(Id));
            CheckoutStatus = CheckoutStatus.CheckedIn;
        }
    }

    /// <summary>
    /// A stage of a template, as its editor shows it.
    /// </summary>
    [Serializable]
    public class TemplateStageInfo
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
