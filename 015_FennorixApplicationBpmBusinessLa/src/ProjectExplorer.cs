using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Export;
using Fennorix.Export.Messages.Templates;
using Qframework.Client.Session;
using Qframework.Common;

namespace Fennorix.Application.Bpm.BusinessLayer
{
    /// <summary>
    /// The items of a checked-out package that the items editor edits: its template parameters and data domains, read
    /// from and saved into the package's working copy, and its bots, stored on the host.
    /// </summary>
    public class ProjectExplorer
    {
        private readonly Guid packageId;

        /// <summary>
        /// Everything is loaded once, with two host calls, and later host changes are not seen by
        /// this instance.
        /// </summary>
        public ProjectExplorer(Guid packageId)
        {
            this.packageId = packageId;
            PackageRequestResponse workingCopy = WorkingCopy();
            // A missing parameter list yields an empty list, never null.
            TemplateParameters = (workingCopy.TemplateParameters ?? new List<TemplateParameterMessage>())
                .ConvertAll(p => new TemplateParameter { Id = p.Id, Name = p.Name, ParameterType = p.ParameterType, Value = p.Value });
            // Unparsable domain or source types fall back to their enum default and an unknown
            // type name to object; a DomainId that is not a Guid throws.
            Domains = (workingCopy.DataDomains == null ? new List<DataDomainMessage.DataDomainRow>() : workingCopy.DataDomains.DataDomain.ToList())
                .ConvertAll(r => new DataDomain
                {
                    Id = new Guid(r.DomainId),
                    Name = r.Name,
                    Description = r.Description,
                    ControlType = Enum.TryParse(r.DomainType, out ControlType controlType) ? controlType : default(ControlType),
                    DataType = Type.GetType(r.DataType ?? string.Empty, false) ?? typeof(object),
                    DataSourceType = Enum.TryParse(r.DataSourceType, out DataSourceType dataSourceType) ? dataSourceType : default(DataSourceType)
                });
            Bots = Solution.Execute<List<BotMessage>>("GetBots", new SimplePackageRequestResponse(packageId))
                .ConvertAll(b => new Bot { Id = b.Id, Name = b.Name, Description = b.Description, ExecutableBy = b.ExecutableBy });
        }

        public List<TemplateParameter> TemplateParameters { get; private set; }

        public List<DataDomain> Domains { get; private set; }

        public List<Bot> Bots { get; private set; }

        private PackageRequestResponse WorkingCopy()
        {
            return Solution.Execute<PackageRequestResponse>("GetPackageTemp", new SimplePackageRequestResponse(packageId));
        }

        /// <summary>Puts the whole parameter set into the working copy.</summary>
        public void SaveTemplateParameters()
        {
            // A fresh working copy is read so that only its parameters are replaced and the rest
            // goes back as the host returned it.
            PackageRequestResponse workingCopy = WorkingCopy();
            workingCopy.TemplateParameters = TemplateParameters.ConvertAll(p => new TemplateParameterMessage { Id = p.Id, Name = p.Name, ParameterType = p.ParameterType, Value = p.Value });
            Solution.Execute<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
        }

        /// <summary>Writes each domain into its row of the working copy.</summary>
        public void SaveDomains()
        {
            PackageRequestResponse workingCopy = WorkingCopy();
            // Only rows already in the working copy are updated; a domain with no matching row is
            // not written, and a row with no domain keeps its values.
            foreach (DataDomainMessage.DataDomainRow row in workingCopy.DataDomains.DataDomain)
            {
                DataDomain domain = Domains.Find(d => d.Id == new Guid(row.DomainId));
                if (domain == null) continue;
                row.Name = domain.Name;
                row.Description = domain.Description;
                row.DomainType = domain.ControlType.ToString();
                row.DataType = domain.DataType.FullName;
                row.DataSourceType = domain.DataSourceType.ToString();
            }
            Solution.Execute<SimplePackageRequestResponse>("UpdatePackageTemp", workingCopy);
        }

        /// <summary>Stores the package's bots on the host.</summary>
        public void SaveBots()
        {
            var package = new PackageMessage { Id = packageId, Bots = Bots.ConvertAll(b => new BotMessage { Id = b.Id, Name = b.Name, Description = b.Description, ExecutableBy = b.ExecutableBy }) };
            UpdatePackageItems(package);
        }

        /// <summary>Stores the bots and worklets of the package on the host.</summary>
        internal static void UpdatePackageItems(PackageMessage package)
        {
            var request = new ImportPackageRequest { SessionId = ToolSession.Session.SessionId, PackageId = package.Id, Package = package };
            ToolSession.Dispatcher.ExecuteSync<SimplePackageRequestResponse>("UpdatePackageItems", request);
        }
    }
}
