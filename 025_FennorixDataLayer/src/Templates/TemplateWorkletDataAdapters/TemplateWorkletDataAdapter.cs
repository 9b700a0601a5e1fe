using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Fennorix.DataLayer.Templates.TemplateWorkletStepDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Templates.TemplateWorkletDataAdapters
{
    /// <summary>
    /// The worklets packages declare. A worklet's steps stand in its configuration, which its
    /// designer writes whole: they are not read or written step by step.
    /// </summary>
    public class TemplateWorkletDataAdapter : PackageItemDataAdapter<TemplateWorklet>, ITemplateWorkletDataAdapter, ITemplateWorkletStepDataAdapter
    {
        public List<TemplateWorklet> GetWorklets(PackageBase package, DataAccessContext context)
        {
            return GetItems(package.Id, context);
        }

        public List<TemplateWorklet> GetParentsWorklets(PackageBase package, DataAccessContext context)
        {
            return GetParentsItems(package, context);
        }

        public TemplateWorklet GetWorklet(Guid workletId, DataAccessContext context)
        {
            return GetItem(workletId, context);
        }

        /// <summary>
        /// The worklets whose configuration (their steps) names the given one.
        /// </summary>
        public List<TemplateWorklet> GetReferencingTemplateWorklets(TemplateWorklet templateWorklet, bool excludeSelfReferences, DataAccessContext context)
        {
            // Loads every worklet and filters in memory. A reference is a plain substring match of
            // the id's default text form within the configuration, and a null configuration counts
            // as empty.
            return SearchByName(string.Empty, null, context).Where(w => (w.Configuration ?? string.Empty).Contains(templateWorklet.Id.ToString())
                                                                       && !(excludeSelfReferences && w.Id == templateWorklet.Id)).ToList();
        }

        /// <summary>
        /// The worklets the given one names in its configuration, and those they name, and so on.
        /// </summary>
        public List<TemplateWorklet> GetReferencedWorkletsRecursive(TemplateWorklet templateWorklet, DataAccessContext context)
        {
            List<TemplateWorklet> all = SearchByName(string.Empty, null, context);
            var found = new List<TemplateWorklet>();
            // Depth-first walk over the configurations. A worklet already in found is never pushed
            // again, so cycles end. For example, if A names B and B names A, the result for A is
            // [B, A], so the start appears only when some reached configuration names it.
            for (var pending = new Stack<Guid>(new[] { templateWorklet.Id }); pending.Count > 0;)
            {
                Guid id = pending.Pop();
                // An id that is not among the loaded worklets contributes an empty configuration
                // and so names nothing.
                string configuration = all.Find(w => w.Id == id)?.Configuration ?? string.Empty;
                foreach (TemplateWorklet worklet in all.Where(w => configuration.Contains(w.Id.ToString()) && !found.Contains(w)).ToList())
                {
                    found.Add(worklet);
                    pending.Push(worklet.Id);
                }
            }
            return found;
        }

        public List<TemplateVersion> GetReferencingTemplateVersions(TemplateWorklet templateWorklet, DataAccessContext context)
        {
            // The version adapter shares this tenant and issues one Fill per referencing version
            // id.
            var versions = new TemplateVersionDataAdapter { TenantId = TenantId };
            return GetReferencingTemplateVersionIds(templateWorklet, context).ConvertAll(id =>
            {
                var version = new TemplateVersion { Id = id };
                versions.Fill(version, context);
                return version;
            });
        }

        public void FillStepValidations(TemplateWorklet templateWorklet, TemplateWorkletStep templateWorkletStep, DataAccessContext context)
        {
            throw new NotSupportedException("Template validations are not stored yet.");
        }

        public void FillValidationMappings(TemplateWorklet templateWorklet, TemplateWorkletStep templateWorkletStep, DataAccessContext context)
        {
            throw new NotSupportedException("Template validations are not stored yet.");
        }

        public void UpdateTemplateStep(TemplateWorklet templateWorklet, TemplateWorkletStep templateWorkletStep, DataAccessContext context)
        {
            // To change a step, the worklet's whole configuration has to be written.
            throw new NotSupportedException("A worklet's steps are stored with its configuration.");
        }

        void IDataAdapter<TemplateWorkletStep>.Fill(TemplateWorkletStep entity, DataAccessContext context)
        {
            throw new NotSupportedException("A worklet's steps are stored with its configuration.");
        }

        void IDataAdapter<TemplateWorkletStep>.Drop(TemplateWorkletStep entity, DataAccessContext context)
        {
            throw new NotSupportedException("A worklet's steps are stored with its configuration.");
        }

        /// <summary>
        /// The ids of the versions one of whose steps runs the worklet.
        /// </summary>
        public List<Guid> GetReferencingTemplateVersionIds(TemplateWorklet templateWorklet, DataAccessContext context)
        {
            return Ids("SELECT DISTINCT version_id FROM template_step WHERE tenant_id = @tenant AND referenced_worklet_id = @id", templateWorklet.Id, context);
        }

        /// <summary>
        /// The worklet run by the step that holds the flow step's template step.
        /// </summary>
        public TemplateWorklet GetParentWorklet(Guid flowStepId, DataAccessContext context)
        {
            // Goes from the flow step to its template step, then to that step's parent. Only the
            // first id found is returned, or null if there is none.
            return Ids("SELECT p.referenced_worklet_id FROM flow_step f JOIN template_step s ON s.id = f.template_step_id JOIN template_step p ON p.id = s.parent_step_id " +
                       "WHERE s.tenant_id = @tenant AND f.id = @id AND p.referenced_worklet_id IS NOT NULL", flowStepId, context).Select(id => GetItem(id, context)).FirstOrDefault();
        }

        /// <summary>
        /// The worklet the flow step's template step runs.
        /// </summary>
        public TemplateWorklet GetReferencedWorklet(Guid flowStepId, DataAccessContext context)
        {
            return Ids("SELECT s.referenced_worklet_id FROM flow_step f JOIN template_step s ON s.id = f.template_step_id " +
                       "WHERE s.tenant_id = @tenant AND f.id = @id AND s.referenced_worklet_id IS NOT NULL", flowStepId, context).Select(id => GetItem(id, context)).FirstOrDefault();
        }

        private List<Guid> Ids(string sql, Guid id, DataAccessContext context)
        {
            var ids = new List<Guid>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId), DataAccessHelper.CreateParameter(context, "id", id)))
            {
                while (reader.Read())
                    ids.Add(reader.GetGuid(0));
            }
            return ids;
        }
    }
}
