/*
 * Asks for the PDF of one dossier. It extends the dossier request with two flags, RemoveWatermarks
 * and UntilTheLastPathNodeWithPermission, which serialize as XML attributes next to the inherited
 * DossierId.
 */
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
   [Serializable]
   public class DossierPdfRequest : DossierRequest
   {
      /// <summary>
      /// Parameterless constructor required by XmlSerializer to rebuild this type.
      /// </summary>
      public DossierPdfRequest()
      {
      }

      /// <summary>
      /// Writes the protected _dossierId inherited from DossierRequest directly. The base
      /// parameterless constructor runs first, so DossierParents still starts as an empty list.
      /// </summary>
      public DossierPdfRequest(Guid id, bool removeWatermarks, bool untilTheLastPathNodeWithPermission)
      {
         _dossierId = id;
         _RemoveWatermarks = removeWatermarks;
         _UntilTheLastPathNodeWithPermission = untilTheLastPathNodeWithPermission;
      }

      [XmlAttribute]
      public bool RemoveWatermarks
      {
         get { return _RemoveWatermarks; }
         set { _RemoveWatermarks = value; }
      }

      [XmlAttribute]
      public bool UntilTheLastPathNodeWithPermission
      {
         get { return _UntilTheLastPathNodeWithPermission; }
         set { _UntilTheLastPathNodeWithPermission = value; }
      }

      private bool _RemoveWatermarks;

      private bool _UntilTheLastPathNodeWithPermission;
   }
}
