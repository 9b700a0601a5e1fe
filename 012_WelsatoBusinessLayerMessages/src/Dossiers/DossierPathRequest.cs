/*
 * Carries a request describing one dossier path. It holds identifiers for the dossier, path, flow
 * and flow step, plus display text, closing and fixed flags, and a singly linked chain of
 * DossierPathNodeRequest steps starting at StartElement. The chain is held only through each
 * node's NextNode, so Path, Nodes and IterateNodes all walk it on demand from StartElement rather
 * than storing a list. The XmlAttribute properties are written as XML attributes by XmlSerializer.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A request for getting the full path of a node
    /// </summary>
    /// <remarks>
    /// Describes a whole dossier path. Its steps are the chain that starts at StartElement.
    /// </remarks>
    [Serializable]
    public class DossierPathRequest : BaseRequestWithSession, IDossierMessage
    {
        /// <summary>
        /// XmlSerializer needs this constructor to create the object; the field initialisers then
        /// apply, so IsFixed is true, Name and Description are empty, and the ids are Guid.Empty.
        /// </summary>
        public DossierPathRequest()
        {
        }

        /// <summary>
        /// Sets only the two ids; StartElement stays null until it is assigned.
        /// </summary>
        public DossierPathRequest(Guid dossierId, Guid dossierPathId)
        {
            _dossierId = dossierId;
            _dossierPathId = dossierPathId;
        }

        [XmlAttribute]
        public Guid DossierPathId
        {
            get { return _dossierPathId; }
            set { _dossierPathId = value; }
        }

        [XmlAttribute]
        public Guid DossierId
        {
            get { return _dossierId; }
            set { _dossierId = value; }
        }


        public Guid FlowId
        {
            get { return _flowId; }
            set { _flowId = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public String Description
        {
            get { return _description; }
            set { _description = value; }
        }



        public DossierPathNodeRequest StartElement
        {
            get { return _startElement; }
            set { _startElement = value; }
        }

        public IEnumerable<DossierPathNodeRequest> Path
        {
            get
            {
                // Unlike Nodes, this do-while yields StartElement before testing anything, and
                // reads NextNode only after the consumer asks for the next item.
                DossierPathNodeRequest request = StartElement;
                do
                {
                    yield return request;
                }
                while ((request = request.NextNode) != null);
            }
        }

        [XmlAttribute]
        public bool IsDossierClosure
        {
            get { return _closesDossier; }
            set { _closesDossier = value; }
        }

        [XmlAttribute]
        public bool IsFixed
        {
            get { return _isFixed; }
            set { _isFixed = value; }
        }

        public Guid FlowStepId
        {
            get { return _flowStepId; }
            set { _flowStepId = value; }
        }

        public string EndingMessage
        {
            get { return _endingMessage; }
            set { _endingMessage = value; }
        }

        private bool _closesDossier;
        private DossierPathNodeRequest _startElement;
        /// <summary>
        /// Defaults to true, so a new or deserialized request counts as fixed unless this is set to
        /// false.
        /// </summary>
        private bool _isFixed = true;

        private Guid _flowId;
        private String _name = String.Empty;
        private String _description = String.Empty;
        private Guid _flowStepId;
        private Guid _dossierPathId = Guid.Empty;
        private Guid _dossierId = Guid.Empty;

        /// <summary>
        /// Unlike Name and Description, this starts as null rather than empty.
        /// </summary>
        private String _endingMessage;

        public IEnumerable<DossierPathNodeRequest> Nodes
        {
            get
            {
                // The walk is deferred and restarts from the current StartElement on each
                // enumeration, so nodes relinked afterwards are seen. A null StartElement gives an
                // empty sequence, and a chain A→B→null yields A then B.
                var node = StartElement;

                while (node != null)
                {
                    yield return node;
                    node = node.NextNode;
                }

                yield break;
            }
        }

        /// <summary>
        /// Iterates over the nodes.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DossierPathNodeRequest> IterateNodes()
        {
            // This is the same walk as Nodes, written as a for loop, and it also stops at the
            // first null NextNode.
            for (DossierPathNodeRequest node = StartElement; node != null; node = node.NextNode)
            {
                yield return node;
            }
        }
    }
}
