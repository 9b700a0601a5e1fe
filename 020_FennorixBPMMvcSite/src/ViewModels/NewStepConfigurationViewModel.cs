/*
 * Carries the values for creating a step in a template version: the step and event definition
 * types, the ids of the owning template and version, a string id and a name for the new step, and
 * its incoming and outgoing connections. Each property reads and writes its private field
 * directly, with no checks or derived values.
 */
using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class NewStepConfigurationViewModel
    {
        private string _stepType;
        private string _eventDefinitionType;
        /// <summary>
        /// Both Guid ids read as Guid.Empty until assigned, and nothing here rejects an empty id.
        /// </summary>
        private Guid _templateId;
        private Guid _templateVersionId;
        private string _newId;
        private string _name;
        /// <summary>
        /// The connection lists start empty, so a new instance can be enumerated without null
        /// checks. The setters still accept null.
        /// </summary>
        private List<TemplateStepConnectionModel> _incomingConnections = new List<TemplateStepConnectionModel>();
        private List<TemplateStepConnectionModel> _outgoingConnections = new List<TemplateStepConnectionModel>();

        public NewStepConfigurationViewModel()
        {
        }

        public string StepType
        {
            get { return _stepType; }
            set { _stepType = value; }
        }

        public string EventDefinitionType
        {
            get { return _eventDefinitionType; }
            set { _eventDefinitionType = value; }
        }

        public Guid TemplateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        public Guid TemplateVersionId
        {
            get { return _templateVersionId; }
            set { _templateVersionId = value; }
        }

        public List<TemplateStepConnectionModel> IncomingConnections
        {
            get { return _incomingConnections; }
            set { _incomingConnections = value; }
        }

        public List<TemplateStepConnectionModel> OutgoingConnections
        {
            get { return _outgoingConnections; }
            set { _outgoingConnections = value; }
        }

        public string NewId
        {
            get { return _newId; }
            set { _newId = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
