/*
 * Holds a template's graph: its step and connection lists plus an XML document with graphic
 * settings. All three are plain properties with no default values. They stay null until assigned,
 * so readers must check for null before using them.
 */
using System.Collections.Generic;
using Fennorix.Common;
using System.Xml;
using System.Xml.Serialization;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public class TemplateGraphInfoModel
    {
        private List<TemplateStepModel> steps;
        private List<TemplateConnectionModel> connections;
        private XmlDocument graphicConfiguration;

        public List<TemplateStepModel> Steps
        {
            get
            {
                return steps;
            }
            set
            {
                steps = value;
            }
        }

        public List<TemplateConnectionModel> Connections
        {
            get
            {
                return connections;
            }
            set
            {
                connections = value;
            }
        }

        public XmlDocument GraphicConfiguration
        {
            get
            {
                return graphicConfiguration;
            }
            set
            {
                graphicConfiguration = value;
            }
        }
    }
}
