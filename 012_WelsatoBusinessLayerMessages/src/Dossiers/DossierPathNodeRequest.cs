/*
 * Carries the settings of one dossier path node to the back end, as an XML-serializable request
 * that also carries a session through its base class. Each request can point to a following
 * request through NextNode, so several nodes can be sent as one chain that starts at the first
 * node. Identifiers and scalar settings marked XmlAttribute serialize as attributes, while the
 * lists, texts, notification flags and the next node serialize as child elements. Field
 * initializers give empty lists and strings, so callers can add to the lists without a null check,
 * whichever constructor they use.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
   [Serializable]
   public class DossierPathNodeRequest: BaseRequestWithSession, IDossierMessage
   {
      /// <summary>
      /// XmlSerializer needs a public parameterless constructor; IsNotificationEnabled is left null
      /// so the notification choice stays unset, which is distinct from an explicit false.
      /// </summary>
      public DossierPathNodeRequest()
      {
         IsNotificationEnabled = null;
      }

      /// <summary>
      /// Sets only the three identifiers; every other member keeps its field default, for example
      /// NodeId Guid.Empty, DisplayHelpAutomatically true and empty lists, and
      /// IsNotificationEnabled stays null.
      /// </summary>
      public DossierPathNodeRequest(Guid dossierId, Guid dossierPathId, Guid dossierPathElementId)
      {
         _DossierId = dossierId;
         _DossierPathId = dossierPathId;
         _DossierPathElementId = dossierPathElementId;
      }

      /// <summary>
      /// Links to the request for the next node, and null marks the last node of the chain. Without
      /// XmlAttribute it serializes as a nested element, so a chain of three nodes nests three
      /// levels deep.
      /// </summary>
      public DossierPathNodeRequest NextNode
      {
         get { return _NextNode; }
         set { _NextNode = value; }
      }

      private DossierPathNodeRequest _NextNode = null;

      [XmlAttribute]
      public Guid DossierPathElementId
      {
         get { return _DossierPathElementId; }
         set { _DossierPathElementId = value; }
      }

      [XmlAttribute]
      public Guid DossierPathId
      {
         get { return _DossierPathId; }
         set { _DossierPathId = value; }
      }

      [XmlAttribute]
      public Guid DossierId
      {
         get { return _DossierId; }
         set { _DossierId = value; }
      }

      [XmlAttribute]
      public Guid NodeId
      {
         get { return _NodeId; }
         set { _NodeId = value; }
      }

      public string CitizenMessage
      {
         get { return _CitizenMessage; }
         set { _CitizenMessage = value; }
      }

      [XmlAttribute]
      public Boolean EnableEntrust
      {
         get { return _EnableEntrust; }
         set { _EnableEntrust = value; }
      }

      [XmlAttribute]
      public Int32 MinActuations
      {
         get { return _MinActuations; }
         set { _MinActuations = value; }
      }

      [XmlAttribute]
      public Int32 MaxActuations
      {
         get { return _MaxActuations; }
         set { _MaxActuations = value; }
      }

      [XmlAttribute]
      public bool RestrictActuations
      {
         get { return _RestrictActuations; }
         set { _RestrictActuations = value; }
      }

      public List<Guid> AllowedActuations
      {
         get { return _AllowedActuations; }
         set { _AllowedActuations = value; }
      }

      public List<Guid> RequiredActuations
      {
         get { return _RequiredActuations; }
         set { _RequiredActuations = value; }
      }

      public List<DossierAlertMessage> Alerts
      {
         get { return _Alerts; }
         set { _Alerts = value; }
      }

      [XmlAttribute]
      public Int32 MinSignatures
      {
         get { return _MinSignatures; }
         set { _MinSignatures = value; }
      }

      /// <summary>
      /// Nullable so that null can mean no choice was made, as opposed to true or false.
      /// </summary>
      public bool? IsNotificationEnabled { get; set; }

      public bool SignInOrder { get; set; }

      public string HelpText
      {
         get { return _HelpText; }
         set { _HelpText = value; }
      }

      [XmlAttribute]
      public Boolean DisplayHelpAutomatically
      {
         get { return _DisplayHelpAutomatically; }
         set { _DisplayHelpAutomatically = value; }
      }

      private Guid _NodeId = Guid.Empty;
      private String _CitizenMessage = String.Empty;
      private bool _EnableEntrust;
      private int _MinActuations;
      private int _MaxActuations;
      private bool _RestrictActuations;
      private Guid _DossierId = Guid.Empty;
      private Guid _DossierPathId = Guid.Empty;
      private Guid _DossierPathElementId = Guid.Empty;
      /// <summary>
      /// These lists are initialized here rather than in a constructor, so both constructors start
      /// with empty lists instead of null ones.
      /// </summary>
      private List<Guid> _AllowedActuations = new List<Guid>();
      private List<Guid> _RequiredActuations = new List<Guid>();
      private List<DossierAlertMessage> _Alerts = new List<DossierAlertMessage>();
      private int _MinSignatures;
      private string _HelpText = string.Empty;
      /// <summary>
      /// When XmlSerializer reads a message that lacks this attribute, the property is not
      /// assigned, so help stays shown automatically.
      /// </summary>
      private bool _DisplayHelpAutomatically = true;
   }
}
