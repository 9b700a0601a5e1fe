using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Export.Messages.Templates;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// The worklets of a package as the items editor edits them, read from and stored on the host.
    /// </summary>
    public class WorkletStore
    {
        private readonly Guid packageId;

        /// <summary>
        /// The worklets are read once; Worklets is a detached list that reaches the host only
        /// through SaveWorklets.
        /// </summary>
        public WorkletStore(Guid packageId)
        {
            this.packageId = packageId;
            Worklets = Solution.Execute<List<WorkletMessage>>("GetTemplateWorkletItems", new SimplePackageRequestResponse(packageId))
                .ConvertAll(w => new Worklet { Id = w.Id, Name = w.Name, Description = w.Description, Configuration = w.Configuration });
        }

        public List<Worklet> Worklets { get; private set; }

        public void SaveWorklets()
        {
            // Sends a package with only Id and Worklets set, through the same call SaveBots uses.
            ProjectExplorer.UpdatePackageItems(new PackageMessage
            {
                Id = packageId,
                Worklets = Worklets.ConvertAll(w => new WorkletMessage { Id = w.Id, Name = w.Name, Description = w.Description, Configuration = w.Configuration })
            });
        }
    }
}
