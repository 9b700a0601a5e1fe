using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Qframework.BusinessLayer.Messages.Interaction;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.Common;
using Xunit;

namespace Fennorix.Models.Tests
{
    public class WelsatoMessagesTests
    {
        [Fact]
        public void ADossierPathIsWalkedAlongItsNodeLinks()
        {
            var first = new DossierPathNodeRequest();
            var second = new DossierPathNodeRequest();
            var third = new DossierPathNodeRequest();
            first.NextNode = second;
            second.NextNode = third;
            // All three views follow NextNode from StartElement until a null link.
            var path = new DossierPathRequest(Guid.NewGuid(), Guid.NewGuid()) { StartElement = first };

            var expected = new[] { first, second, third };
            Assert.Equal(expected, path.Path.ToArray());
            Assert.Equal(expected, path.Nodes.ToArray());
            Assert.Equal(expected, path.IterateNodes().ToArray());
            // Without a StartElement the walk is empty instead of failing.
            Assert.Empty(new DossierPathRequest().Nodes);
        }

        [Fact]
        public void ADossierTravelsAsXmlWithItsDataAndFieeState()
        {
            var dataId = Guid.NewGuid();
            var dossier = new DossierMessage { DossierId = Guid.NewGuid(), DossierCodeName = "EXP-1", FieeStatus = FieeStatus.Synchronized };
            dossier.Data.Add(new DataMessageBase { DataId = dataId, Values = { "a", "b" } });

            var serializer = new XmlSerializer(typeof(DossierMessage));
            var writer = new StringWriter();
            serializer.Serialize(writer, dossier);
            var copy = (DossierMessage)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal(dossier.DossierId, copy.DossierId);
            // ToString gives the dossier code name.
            Assert.Equal("EXP-1", copy.ToString());
            // A Synchronized status reads back as both Fiee and synchronized.
            Assert.True(copy.IsFiee);
            Assert.True(copy.DossierIsFieeSynchronized);
            // GetSimpleData finds the data by its DataId after the round trip, with the values in
            // order.
            Assert.Equal(new[] { "a", "b" }, copy.GetSimpleData(dataId).Values);
        }

        [Fact]
        public void ActuationRequestsTravelAsXmlWithTheirIds()
        {
            var request = new NewActuationRequest(Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            var pdf = new ActuationPdfRequest(Guid.NewGuid(), true);

            // XmlSerializer needs a parameterless constructor, so these round trips also check
            // that the request types keep one besides their id constructors.
            var copy = (NewActuationRequest)FromXml(typeof(NewActuationRequest), request);
            var pdfCopy = (ActuationPdfRequest)FromXml(typeof(ActuationPdfRequest), pdf);

            Assert.Equal((request.DossierId, request.ActuationTemplateId, request.ActuationTemplateVersionId), (copy.DossierId, copy.ActuationTemplateId, copy.ActuationTemplateVersionId));
            Assert.Equal((pdf.ActuationId, true), (pdfCopy.ActuationId, pdfCopy.RemoveWatermarks));
        }

        /// <summary>
        /// Writes and reads with one serializer of the given type; the caller casts the result.
        /// </summary>
        private static object FromXml(Type type, object message)
        {
            var serializer = new XmlSerializer(type);
            var writer = new StringWriter();
            serializer.Serialize(writer, message);
            return serializer.Deserialize(new StringReader(writer.ToString()));
        }
    }
}
