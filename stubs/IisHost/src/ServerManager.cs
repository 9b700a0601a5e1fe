// Stand-in for Microsoft.Web.Administration (IIS's configuration API, not served here): sites, their
// applications, application pools and configuration sections are read from and written to IisHost.xml.
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Xml.Linq;
using IisHost;

namespace Microsoft.Web.Administration
{
    public enum ManagedPipelineMode
    {
        Integrated,
        Classic
    }

    public sealed class ServerManager : IDisposable
    {
        public IEnumerable<Site> Sites => IisStore.Root.Elements("site").Select(e => new Site(e)).ToList();

        public IEnumerable<ApplicationPool> ApplicationPools => IisStore.Root.Elements("pool").Select(e => new ApplicationPool(e)).ToList();

        public Configuration GetApplicationHostConfiguration()
        {
            return new Configuration();
        }

        public void CommitChanges()
        {
            IisStore.Save();
        }

        public void Dispose()
        {
        }
    }

    public sealed class Site
    {
        private readonly XElement element;

        internal Site(XElement element)
        {
            this.element = element;
        }

        public long Id => (long)element.Attribute("id");

        public string Name => (string)element.Attribute("name");

        public ApplicationDefaults ApplicationDefaults => new ApplicationDefaults { ApplicationPoolName = (string)element.Attribute("pool") };

        /// <summary>
        /// The root application, then one application for each virtual directory under the site's ADSI root.
        /// </summary>
        public IEnumerable<Application> Applications
        {
            get
            {
                var applications = new List<Application> { new Application("/", element) };
                foreach (DirectoryEntry directory in new DirectoryEntry((string)element.Attribute("root")).Children)
                    applications.Add(new Application("/" + directory.Name, directory.Element));
                return applications;
            }
        }
    }

    public sealed class ApplicationDefaults
    {
        public string ApplicationPoolName { get; set; }
    }

    public sealed class Application
    {
        private readonly XElement element;

        internal Application(string path, XElement element)
        {
            Path = path;
            this.element = element;
        }

        public string Path { get; }

        public string ApplicationPoolName
        {
            get { return (string)element.Attribute("pool"); }
            set { element.SetAttributeValue("pool", value); }
        }
    }

    public sealed class ApplicationPool
    {
        private readonly XElement element;

        internal ApplicationPool(XElement element)
        {
            this.element = element;
        }

        public string Name => (string)element.Attribute("name");

        public ManagedPipelineMode ManagedPipelineMode => (ManagedPipelineMode)Enum.Parse(typeof(ManagedPipelineMode), (string)element.Attribute("pipeline") ?? "Integrated");

        public string ManagedRuntimeVersion => (string)element.Attribute("runtime");
    }

    public sealed class Configuration
    {
        public ConfigurationSection GetSection(string sectionPath, string locationPath)
        {
            XElement section = IisStore.Root.Elements("section").FirstOrDefault(e => (string)e.Attribute("path") == sectionPath && (string)e.Attribute("location") == locationPath);
            if (section == null)
            {
                // Here a missing section is created, while the library throws for a section path
                // its schema lacks.
                section = new XElement("section", new XAttribute("path", sectionPath), new XAttribute("location", locationPath));
                IisStore.Root.Add(section);
            }
            return new ConfigurationSection(section);
        }
    }

    public sealed class ConfigurationSection
    {
        private readonly XElement element;

        internal ConfigurationSection(XElement element)
        {
            this.element = element;
        }

        public object this[string attributeName]
        {
            // Here every value comes back as a string, while the library returns each attribute in
            // its schema type, such as bool or long.
            get { return (string)element.Attribute(attributeName); }
            set { element.SetAttributeValue(attributeName, value); }
        }
    }
}
