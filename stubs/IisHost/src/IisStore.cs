// Stand-in for the local IIS (not served here, and Windows-only): its configuration is one XML file,
// IisHost.xml in the program's folder, that this stand-in reads and where it records what is set up.
using System;
using System.IO;
using System.Xml.Linq;

namespace IisHost
{
    /// <summary>
    /// The stand-in IIS's configuration: sites (each with the ADSI path of its root), application
    /// pools, ADSI entries with their properties, and configuration sections by location.
    /// </summary>
    public static class IisStore
    {
        private static XDocument document;

        public static string FilePath => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IisHost.xml");

        public static XElement Root
        {
            get
            {
                if (document == null)
                    document = File.Exists(FilePath) ? XDocument.Load(FilePath) : new XDocument(new XElement("iis"));
                return document.Root;
            }
        }

        public static void Save()
        {
            document?.Save(FilePath);
        }
    }
}
