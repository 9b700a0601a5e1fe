/*
 * Identifies one dossier by DossierId and adds a list of parent dossier identifiers, on top of a
 * base request that carries the session; DossierPdfRequest derives from it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Welsato.BusinessLayer.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
   [Serializable]
   public class DossierRequest: BaseRequestWithSession, IDossierMessage
   {
      public DossierRequest()
      {
      }

      public DossierRequest(Guid id)
      {
         _dossierId = id;
      }

       public List<Guid> DossierParents
       {
          get { return _DossierParents; }
          set { _DossierParents = value; }
       }

       [XmlAttribute]
       public Guid DossierId
      {
         get { return _dossierId; }
         set { _dossierId = value; }
      }

       /// <summary>
       /// Protected so that derived requests such as DossierPdfRequest can set it in their own
       /// constructors.
       /// </summary>
       protected Guid _dossierId;
       /// <summary>
       /// Starts empty, so parents can be added without a null check.
       /// </summary>
       private List<Guid> _DossierParents = new List<Guid>();
   }
}
