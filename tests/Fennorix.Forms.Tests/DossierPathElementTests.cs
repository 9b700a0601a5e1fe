using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BusinessLayer.Messages.Security;
using Welsato.BusinessLayer.Messages.Procedures;
using Welsato.Common;
using Welsato.Common.Forms;
using Xunit;

namespace Fennorix.Forms.Tests
{
    public class DossierPathElementTests
    {
        [Fact]
        public void ElementRoundTripsWithFieldTagsShownByNameAndStoredById()
        {
            Guid amount = Guid.NewGuid();
            var sign = new ActuationTemplateMessage { Id = Guid.NewGuid(), Name = "Sign" };
            // The stored subject tags the data by its id. The form must show it by name, as "Due
            // [Attribute.Amount]", and GetPathElement must turn it back into the id tag.
            string storedSubject = "Due " + TagHelper.GenerateTag(TagType.Attribute, amount.ToString());
            var element = new ProcedurePathElementMessage
            {
                NodeId = Guid.NewGuid(),
                NodeName = "Registry",
                RestrictActuations = true,
                AllowedActuations = new List<Guid> { sign.Id },
                RequiredActuations = new List<Guid>(),
                Alerts = new List<ProcedureAlertMessage> { new ProcedureAlertMessage(Guid.NewGuid(), "Late", 3, false, storedSubject, true, false, false, new List<SimpleSecurityMemberMessage>()) },
                IsNotificationEnabled = false
            };
            var procedureData = new List<ProcedureDataMessage> { new ProcedureDataMessage { Id = amount, Name = "Amount" } };
            using (var form = new FrmDossierPathElement(new BackendActions(), new List<ActuationTemplateMessage> { sign }, procedureData, new OrganizationNodeRequestResponse(), null, null))
            {
                form.SetPathElement(element);
                form.Show();
                // listViewAlerts is private; the test depends on that field name.
                var alerts = (ListView)typeof(FrmDossierPathElement).GetField("listViewAlerts", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Contains(alerts.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>(), subItem => subItem.Text == "Due [Attribute.Amount]");

                // Read back from the form without edits, so every field checked below must survive
                // a round trip unchanged, including the false notification flag.
                ProcedurePathElementMessage saved = form.GetPathElement();
                Assert.Equal(storedSubject, saved.Alerts.Single().Subject);
                Assert.Equal(new[] { sign.Id }, saved.AllowedActuations);
                Assert.Equal(false, saved.IsNotificationEnabled);
                Assert.Equal(element.NodeId, saved.NodeId);
                Assert.Equal("Registry", saved.NodeName);
            }
        }
    }
}
