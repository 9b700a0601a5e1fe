using Welsato.BusinessLayer.Messages.CompoundAttributes;
using Welsato.BusinessLayer.Messages.Utils;
using Welsato.Common.Models;
using Welsato.Common.Models.CompoundAttributes;
using Qframework.BackEnd.Messages;
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public partial class DossierPathRequest : BaseRequestWithSession, IDossierMessage
    {
        /// <summary>
        /// Lazily yields nodes from StartElement along NextNode links; each enumeration walks the
        /// chain again from StartElement. Yields nothing when StartElement is null; a cycle in the
        /// links never ends.
        /// </summary>
        public IEnumerable<DossierPathNodeRequest> Nodes
        {
            get
            {
                var node = StartElement;

                while (node != null)
                {
                    yield return node;
                    node = node.NextNode;
                }

                yield break;
            }
        }
    }
}
