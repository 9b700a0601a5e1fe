/*
 * A list view row that displays one security member. Both constructors and the SecurityMember
 * setter call Load, which rebuilds the row's text, tooltip, description and email columns, icon
 * and key from the current member.
 */
using System;
using Qframework.Common;
using Qframework.Common.Forms;
using Qframework.BusinessLayer.Messages.Security;
using System.Windows.Forms;
using Fennorix.BusinessLayer.Messages.Security;

namespace Welsato.Common.Forms
{
   [Serializable]
   public class SecurityMemberListViewItem : ListViewItemWithEvents
   {
      private SimpleSecurityMemberMessage securityMember;

      public SecurityMemberListViewItem(SimpleSecurityMemberMessage securityMember)
      {
         this.securityMember = securityMember;
         this.Load();
      }

      public SecurityMemberListViewItem(SecurityMemberMessage.SecurityMemberRow row)
      {
         // MemberId is stored as a string and parsed here, so a value that is not a valid Guid
         // throws FormatException.
         securityMember = new SimpleSecurityMemberMessage(new Guid(row.MemberId), row.Name, row.Description, row.IsGroup, row.IsNode, row.IsWorkQueue) { Email = row.Email };
         this.Load();
      }

      public SimpleSecurityMemberMessage SecurityMember
      {
         get
         {
            return securityMember;
         }
         set
         {
            securityMember = value;
            this.Load();
         }
      }

      /// <summary>
      /// Safe to call repeatedly; each call reflects the current member.
      /// </summary>
      public void Load()
      {
         Text = securityMember.Name;

         ToolTipText = securityMember.Description;
         // Keeps only subitem 0, the item text, so a reload replaces the columns instead of
         // appending duplicates.
         while (SubItems.Count > 1)
         {
            SubItems.RemoveAt(1);
         }
         SubItems.Add(securityMember.Description);
         SubItems.Add(securityMember.Email);
         // Member types without a case keep the previous ImageIndex.
         switch (securityMember.SecurityMemberType)
         {
            case SecurityMemberType.Group:
               ImageIndex = 0;
               break;
            case SecurityMemberType.Node:
               ImageIndex = 1;
               break;
            case SecurityMemberType.WorkQueue:
               ImageIndex = 2;
               break;
            case SecurityMemberType.OrganizationalPosition:
               ImageIndex = 3;
               break;
         }

         // Using the id as Name lets the owning ListView find this item by key through Items[key]
         // or ContainsKey.
         Name = securityMember.Id.ToString();
      }
   }
}
