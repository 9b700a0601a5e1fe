using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The worklets a package declares, those of the packages above it, who runs them, and the
    /// worklets a flow step belongs to or runs.
    /// </summary>
    public class TemplateWorkletAction : BaseActionWithSession
    {
        public TemplateWorkletAction(Guid actionId)
            : base(actionId)
        {
        }

        /// <summary>
        /// The adapter is asked of the factory on each read, for the session's tenant, so every
        /// query below runs against that tenant.
        /// </summary>
        private DataLayer.Templates.TemplateWorkletDataAdapters.TemplateWorkletDataAdapter Worklets
        {
            get { return DataAdapterFactory.Instance.GetTemplateWorkletDataAdapter(TenantId); }
        }

        public List<WorkletMessage> GetTemplateWorkletsByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                // The package is built from its id alone, and the list keeps the order the adapter
                // returns.
                return this.Worklets.GetWorklets(new Package(packageId), context).ConvertAll(ToMessage);
            }
        }

        /// <summary>
        /// The worklets of the package and of every package above it, the package's own first.
        /// </summary>
        public List<WorkletMessage> GetInheritedTemplateWorkletsByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                var package = new Package(packageId);
                // The package's own worklets come first, then its parents'. Concat drops no
                // repeats, so a worklet the adapter returns in both lists is listed twice.
                return this.Worklets.GetWorklets(package, context).Concat(this.Worklets.GetParentsWorklets(package, context)).Select(ToMessage).ToList();
            }
        }

        public WorkletMessage GetTemplateWorklet(TemplateWorkletRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // A missing worklet raises ObjectNotFoundException naming the id instead of giving
                // null.
                return ToMessage(this.Worklets.GetWorklet(req.WorkletId, context) ?? throw new ObjectNotFoundException("TemplateWorklet " + req.WorkletId));
            }
        }

        public List<WorkletMessage> GetReferencingTemplateWorklets(TemplateWorkletRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // The worklet passed carries only its Id.
                return this.Worklets.GetReferencingTemplateWorklets(new TemplateWorklet { Id = req.WorkletId }, true, context).ConvertAll(ToMessage);
            }
        }

        public List<SimpleTemplateVersionRequestResponse> GetReferencingTemplateVersions(TemplateWorkletRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // There are two lookups in one context: the worklet adapter gives the ids of the
                // versions that refer to the worklet, and the package adapter turns those ids into
                // names.
                var names = DataAdapterFactory.Instance.GetPackageDataAdapter(TenantId).GetTemplateVersionNames(this.Worklets.GetReferencingTemplateVersionIds(new TemplateWorklet { Id = req.WorkletId }, context), context);
                // Each entry's key, the version id, becomes PackageId, and its value becomes Name.
                return names.Select(n => new SimpleTemplateVersionRequestResponse { PackageId = n.Key, Name = n.Value }).ToList();
            }
        }

        public WorkletMessage GetParentTemplateWorklet(FlowStepRequest req)
        {
            return this.GetParentTemplateWorkletByStepId(req.StepId);
        }

        /// <summary>
        /// The worklet whose run holds the flow step; null for a step of the flow's own version.
        /// </summary>
        public WorkletMessage GetParentTemplateWorkletByStepId(Guid stepId)
        {
            using (var context = new DataAccessContext())
            {
                var worklet = this.Worklets.GetParentWorklet(stepId, context);
                // Unlike GetTemplateWorklet, a step with no parent worklet gives null rather than
                // an exception.
                return worklet == null ? null : ToMessage(worklet);
            }
        }

        public WorkletMessage GetReferencedTemplateWorklet(FlowStepRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var worklet = this.Worklets.GetReferencedWorklet(req.StepId, context);
                // A step that runs no worklet gives null.
                return worklet == null ? null : ToMessage(worklet);
            }
        }

        private static WorkletMessage ToMessage(TemplateWorklet worklet)
        {
            // Only these four fields reach the message.
            return new WorkletMessage { Id = worklet.Id, Name = worklet.Name, Description = worklet.Description, Configuration = worklet.Configuration };
        }
    }
}
