/*
 * Returns a dossier path as header data (identifier, name, description, creation date, and the
 * fixed and closure flags) together with its node responses in Path. The identifier and the two
 * flags serialize as XML attributes; the other members serialize as elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
   [Serializable]
   public class DossierPathResponse
   {
      public DossierPathResponse()
      {
      }

      /// <summary>
      /// Starts as an empty list, so a path with no nodes reads as empty rather than null.
      /// </summary>
      public List<DossierPathNodeResponse> Path
      {
         get { return _Path; }
         set { _Path = value; }
      }

      [XmlAttribute]
      public Guid DossierPathId
      {
         // This property is backed by _DosserPathID.
         get { return _DosserPathID; }
         set { _DosserPathID = value; }
      }

      public string Name
      {
         get { return _Name; }
         set { _Name = value; }
      }

      public string Description
      {
         get { return _Description; }
         set { _Description = value; }
      }

      /// <summary>
      /// Not nullable, so an unset creation date reads DateTime.MinValue rather than null.
      /// </summary>
      public DateTime DateCreated
      {
         get { return _DateCreated; }
         set { _DateCreated = value; }
      }

      [XmlAttribute]
      public bool IsFixed
      {
         get { return _IsFixed; }
         set { _IsFixed = value;  }
      }


      [XmlAttribute]
      public bool IsDossierClosure
      {
         get { return _IsDossierClosure; }
         set { _IsDossierClosure = value; }
      }

      public string EndingMessage
      {
         get { return _EndingMessage; }
         set { _EndingMessage = value; }
      }
      


      

      private Guid _DosserPathID;
      private string _Name;
      private string _Description;
      private DateTime _DateCreated;
      private bool _IsFixed;
      private bool _IsDossierClosure;
      private List<DossierPathNodeResponse> _Path = new List<DossierPathNodeResponse>();
      private string _EndingMessage;

      
   }
}
