/*
 * Describes one dossier path node as the back end returns it. It mirrors the node request settings
 * and adds run state: start and end dates, who created and finalized the node, and whether it is
 * entrusted. Unlike the request, it lists allowed and required actuations as
 * SimpleProcedureMessage objects rather than as identifiers. It also holds only the NextNodeId
 * value, not a nested next node. Most fields have no initializer, so the lists and CitizenMessage
 * are null until set, while HelpText starts empty and DisplayHelpAutomatically starts true.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
   [Serializable]
   public class DossierPathNodeResponse
   {
      /// <summary>
      /// This property is backed by _NextDossierPathID, not by a field named after it, and reads
      /// Guid.Empty until assigned.
      /// </summary>
      [XmlAttribute]
      public Guid NextNodeId
      {
         get { return _NextDossierPathID; }
         set { _NextDossierPathID = value;}
      }

      [XmlAttribute]
      public Guid DossierPathElementId
      {
         get { return _DossierPathElementId; }
         set { _DossierPathElementId = value; }
      }

      [XmlAttribute]
      public Guid NodeId
      {
         get { return _NodeId; }
         set { _NodeId = value; }
      }

      /// <summary>
      /// Nullable so that an unset date reads null instead of DateTime.MinValue; EndDate, CreatedBy
      /// and FinalizedBy follow the same rule.
      /// </summary>
      public DateTime? StartDate
      {
         get { return _StartDate; }
         set { _StartDate = value; }
      }

      public Guid? CreatedBy
      {
         get { return _CreatedBy; }
         set { _CreatedBy = value; }
      }

      /// <summary>
      /// This property is backed by _EndUserId, so a search for the property name in the field list
      /// finds nothing.
      /// </summary>
      public Guid? FinalizedBy
      {
         get { return _EndUserId; }
         set { _EndUserId = value; }
      }

      public DateTime? EndDate
      {
         get { return _EndDate; }
         set { _EndDate = value; }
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

      [XmlAttribute]
      public Int32 MinSignatures
      {
         get { return _MinSignatures; }
         set { _MinSignatures = value; }
      }

      /// <summary>
      /// Starts null, unlike the list in the request, so readers must check for null before
      /// enumerating. RequiredActuations and Alerts follow the same rule.
      /// </summary>
      public List<SimpleProcedureMessage> AllowedActuations
      {
         get { return _AllowedActuations; }
         set { _AllowedActuations = value; }
      }

      public List<SimpleProcedureMessage> RequiredActuations
      {
         get { return _RequiredActuations; }
         set { _RequiredActuations = value; }
      }

      public List<DossierAlertMessage> Alerts
      {
         get { return _Alerts; }
         set { _Alerts = value;  }
      }

      public bool? IsNotificationEnabled
      {
         get { return _IsNotificationEnabled; }
         set { _IsNotificationEnabled = value; }
      }

      public bool SignInOrder
      {
         get { return _SignInOrder; }
         set { _SignInOrder = value; }
      }

      public string HelpText
      {
         get { return _HelpText; }
         set { _HelpText = value; }
      }

      /// <summary>
      /// Not marked XmlAttribute, unlike the matching request property, so it serializes as a child
      /// element.
      /// </summary>
      public bool DisplayHelpAutomatically
      {
         get { return _DisplayHelpAutomatically; }
         set { _DisplayHelpAutomatically = value; }
      }

      public bool IsEntrusted
      {
         get { return _IsEntrusted; }
         set { _IsEntrusted = value; }
      }

      private Guid _NextDossierPathID;
      private Guid _DossierPathElementId;
      private Guid _NodeId;
      private DateTime? _StartDate;
      private Guid? _CreatedBy;
      private Guid? _EndUserId;
      private DateTime? _EndDate;
      private string _CitizenMessage;
      private bool _EnableEntrust;
      private int _MinActuations;
      private int _MaxActuations;
      private bool _RestrictActuations;
      private int _MinSignatures;
      private List<SimpleProcedureMessage> _AllowedActuations;
      private List<SimpleProcedureMessage> _RequiredActuations;
      private List<DossierAlertMessage> _Alerts;
      private bool? _IsNotificationEnabled;
      private bool _SignInOrder;
      private string _HelpText = string.Empty;
      /// <summary>
      /// Defaults to true, so a response built without this value still shows help automatically.
      /// </summary>
      private bool _DisplayHelpAutomatically = true;
      private bool _IsEntrusted;

   }
}
