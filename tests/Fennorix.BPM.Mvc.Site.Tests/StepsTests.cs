using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// The configuration panel of a step of a template version, through StepsController.
    /// </summary>
    public class StepsTests
    {
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";
        private const string StartEventClass = "3fecc993-74d6-47e6-a656-cbb0ffdee215";
        private const string UserTaskClass = "636d110f-0277-4cbb-9d81-d4ee38c9873d";

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        private static string Post(HttpClient browser, string action, Dictionary<string, string> form)
        {
            return Read(browser.PostAsync(action, new FormUrlEncodedContent(form)).Result);
        }

        [Fact]
        public void TheStartEventOfACheckedOutVersionIsConfiguredByItsOwnPanelAndItsNewNextStepGetsAnId()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var templateId = (string)JObject.Parse(Post(browser, "Package/AddTemplate", new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root }, { "element[Name]", "Travel " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "true" }, { "element[CreateParentPackage]", "false" }
                }))["data"]["id"];
                var versionId = (string)JObject.Parse(Post(browser, "Package/AddTemplateVersion", new Dictionary<string, string>
                {
                    { "element[ContainerId]", templateId }, { "element[Name]", "First" }, { "element[Description]", "y" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[TemplateVersionPatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "true" }
                }))["data"]["id"];
                var stepId = Guid.NewGuid().ToString();
                Func<string, string> step = readOnly => "{\"StepType\":\"startEvent\",\"VersionId\":\"" + versionId + "\",\"IsReadOnly\":" + readOnly + ",\"TemplateStep\":{\"Id\":\"" + stepId + "\",\"TemplateId\":\"" + templateId
                    + "\",\"VersionId\":\"" + versionId + "\",\"TemplateStepClassId\":\"" + StartEventClass + "\",\"Name\":\"Trip asked\",\"EventHandlerMappings\":[]},"
                    + "\"IncomingConnections\":[],\"OutgoingConnections\":[{\"TemplateStepId\":\"new-1\",\"StepType\":\"userTask\"}]}";

                var editable = Post(browser, "Steps/StepConfiguration", new Dictionary<string, string> { { "templateStepModel", step("false") } });
                var readOnly = Post(browser, "Steps/StepConfiguration", new Dictionary<string, string> { { "templateStepModel", step("true") } });
                var timedAction = Post(browser, "Steps/TaskTimedActions", new Dictionary<string, string> { { "templateVersionId", versionId }, { "panelType", "Modal" } });
                var formula = Post(browser, "Steps/OperationFormula", new Dictionary<string, string> { { "model", "{\"Id\":\"" + stepId + "\",\"Operator\":\"Equals\",\"FirstOperand\":{\"ItemType\":\"Static\",\"ItemValue\":\"2\"}}" } });

                Assert.Contains("data-step-config=\"StartEventConfigModel\"", editable);
                Assert.Contains("name=\"Name\" value=\"Trip asked\" type=\"text\" />", editable);
                Assert.Contains("name=\"TemplateStepId\" value=\"" + stepId + "\"", editable);
                Assert.Contains("name=\"TemplateStepClassId\" value=\"" + StartEventClass + "\"", editable);
                Assert.Matches("data-temporary=\"new-1\" data-id=\"[0-9a-f-]{36}\"", editable);
                Assert.Contains("name=\"Name\" value=\"Trip asked\" type=\"text\" readonly=\"readonly\"", readOnly);
                Assert.Contains("data-module=\"StateMachineEditor\"", timedAction);
                Assert.Contains("name=\"ActionClass\"", timedAction);
                Assert.Contains("data-module=\"FormulaBuilderPanel\"", formula);
                Assert.Contains("name=\"Id\" value=\"" + stepId + "\"", formula);
            }
        }

        [Fact]
        public void AStepLinkedToAndFromOneUnsavedStepOpensAndGivesThatStepOneId()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var templateId = (string)JObject.Parse(Post(browser, "Package/AddTemplate", new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root }, { "element[Name]", "Review " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "true" }, { "element[CreateParentPackage]", "false" }
                }))["data"]["id"];
                var versionId = (string)JObject.Parse(Post(browser, "Package/AddTemplateVersion", new Dictionary<string, string>
                {
                    { "element[ContainerId]", templateId }, { "element[Name]", "First" }, { "element[Description]", "y" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[TemplateVersionPatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "true" }
                }))["data"]["id"];
                var step = "{\"StepType\":\"userTask\",\"VersionId\":\"" + versionId + "\",\"TemplateStep\":{\"Id\":\"" + Guid.NewGuid() + "\",\"TemplateId\":\"" + templateId
                    + "\",\"VersionId\":\"" + versionId + "\",\"TemplateStepClassId\":\"" + UserTaskClass + "\",\"Name\":\"Draft\",\"EventHandlerMappings\":[]},"
                    + "\"IncomingConnections\":[{\"TemplateStepId\":\"new-1\",\"StepType\":\"userTask\"}],\"OutgoingConnections\":[{\"TemplateStepId\":\"new-1\",\"StepType\":\"userTask\"}]}";

                var panel = Post(browser, "Steps/StepConfiguration", new Dictionary<string, string> { { "templateStepModel", step } });

                Assert.Single(Regex.Matches(panel, "data-temporary=\"new-1\" data-id=\"[0-9a-f-]{36}\""));
            }
        }
    }
}
