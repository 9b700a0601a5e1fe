using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A request for getting the full path of a node
    /// </summary>
    [Serializable]
    public partial class DossierPathRequest : BaseRequestWithSession, IDossierMessage
    {
        /// <summary>
        /// Iterates over the nodes.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DossierPathNodeRequest> IterateNodes()
        {
            // Walks from StartElement along NextNode links in order; a null StartElement yields
            // nothing, and a cycle in the links would never end.
            for (DossierPathNodeRequest node = StartElement; node != null; node = node.NextNode)
            {
                // Lazy: each node is read only when the caller asks for it.
                yield return node;
            }
        }
    }
}
