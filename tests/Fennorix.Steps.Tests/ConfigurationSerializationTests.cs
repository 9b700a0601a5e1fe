using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Evaluation;
using Xunit;

namespace Fennorix.Steps.Tests
{
    public class ConfigurationSerializationTests
    {
        /// <summary>
        /// Serializes with a new XmlSerializer for the static type T.
        /// </summary>
        private static string ToXml<T>(T value)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, value);
                return writer.ToString();
            }
        }

        private static T FromXml<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        [Fact]
        public void BpmnStepConfigurationsSurviveAnXmlRoundTrip()
        {
            var userTask = new UserTaskConfiguration
            {
                Name = "Approve",
                Subject = "Leave request",
                HelpText = "Check the dates",
                RequiresSignature = true,
                ContinueBehavior = MultiResponseContinueBehavior.Percentage,
                ContinueBehaviorNumber = 60,
            };
            userTask.FinalResponses.Add("Approved");
            UserTaskConfiguration userTaskCopy = FromXml<UserTaskConfiguration>(ToXml(userTask));
            Assert.Equal(("Approve", "Leave request", "Check the dates", true), (userTaskCopy.Name, userTaskCopy.Subject, userTaskCopy.HelpText, userTaskCopy.RequiresSignature));
            // The continue behaviour and its number travel together: 60 here means a percentage.
            Assert.Equal((MultiResponseContinueBehavior.Percentage, 60), (userTaskCopy.ContinueBehavior, userTaskCopy.ContinueBehaviorNumber));
            Assert.Equal(new[] { "Approved" }, userTaskCopy.FinalResponses);

            Guid next = Guid.NewGuid();
            var gateway = new ExclusiveGatewayConfiguration { Behavior = GatewayBehavior.Diverging, DivergenceConfiguration = new GatewayDivergenceConfiguration { DefaultConnector = "Bottom" } };
            gateway.DivergenceConfiguration.EvaluationConditions.Add(new GatewayConditionConfiguration { NextStep = next });
            ExclusiveGatewayConfiguration gatewayCopy = FromXml<ExclusiveGatewayConfiguration>(ToXml(gateway));
            GatewayConditionConfiguration condition = gatewayCopy.DivergenceConfiguration.EvaluationConditions.Single();
            // A condition created without a query reads back with a VoidEvaluation rather than
            // null.
            Assert.IsType<VoidEvaluation>(condition.Query);
            Assert.Equal((next, "Bottom", GatewayBehavior.Diverging), (condition.NextStep, gatewayCopy.DivergenceConfiguration.DefaultConnector, gatewayCopy.Behavior));

            // The event handler designer reads a mapping's elements in this order.
            Guid parameter = Guid.NewGuid(), source = Guid.NewGuid();
            var serviceTask = new ServiceTaskConfiguration { IntegrationId = Guid.NewGuid() };
            // Arguments in order: integration parameter id, source id, value.
            serviceTask.ParameterMappings.Add(new IntegrationParameterMapping(parameter, source, "42"));
            string xml = ToXml(serviceTask);
            Assert.Equal(new[] { "IntegrationParameterId", "ParameterSourceId", "Value" },
                XDocument.Parse(xml).Descendants("ParameterMapping").Single().Elements().Select(e => e.Name.LocalName));
            IntegrationParameterMapping mapping = FromXml<ServiceTaskConfiguration>(xml).ParameterMappings.Single();
            Assert.Equal((parameter, source, "42"), (mapping.IntegrationParameterId, mapping.ParameterSourceId, mapping.Value));
        }

        [Fact]
        public void StepXmlAndTimeInfoKeepTheirStoredNames()
        {
            Guid source = Guid.NewGuid(), transformation = Guid.NewGuid();
            var step = new StepXmlConfig { Name = "Transform", XmlSourceDataId = source, IsXmlSourceData = true, XmlEnableTransformation = true, XmlTransformationDataId = transformation, XmlTargetFile = @"C:\out\result.xml" };
            string xml = ToXml(step);
            XElement root = XDocument.Parse(xml).Root;
            // The stored names end in "ID", unlike the properties. XmlSourceDataId is an attribute
            // while XmlTransformationDataId is an element. Changing either stops existing XML from
            // reading back.
            Assert.Equal(source.ToString(), (string)root.Attribute("XmlSourceDataID"));
            Assert.Equal(transformation.ToString(), (string)root.Element("XmlTransformationDataID"));
            StepXmlConfig copy = FromXml<StepXmlConfig>(xml);
            Assert.Equal((source, true, true, transformation, @"C:\out\result.xml"), (copy.XmlSourceDataId, copy.IsXmlSourceData, copy.XmlEnableTransformation, copy.XmlTransformationDataId, copy.XmlTargetFile));

            // The time must come back as UTC with its Kind intact, not shifted to local time.
            var due = new DateTime(2024, 3, 1, 8, 30, 0, DateTimeKind.Utc);
            // TimeInfo arguments in order: type, date, span, recurrent flag, a Guid, unit.
            var timer = new TimerIntermediateEventConfiguration { TimeInfo = new TimeInfo(TimeInfoType.FixedDateTime, due, TimeSpan.FromHours(2), true, Guid.Empty, TimeUnit.Hours) };
            TimeInfo timeCopy = FromXml<TimerIntermediateEventConfiguration>(ToXml(timer)).TimeInfo;
            Assert.Equal(due, timeCopy.RealDateTime);
            Assert.Equal(DateTimeKind.Utc, timeCopy.RealDateTime.Kind);
            Assert.Equal((TimeSpan.FromHours(2), true, TimeUnit.Hours), (timeCopy.TimeSpan, timeCopy.Recurrent, timeCopy.TimeUnits));
        }
    }
}
