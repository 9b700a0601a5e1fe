using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class FlowTaskTests
    {
        /// <summary>
        /// The task page's form posted with the response given.
        /// </summary>
        private static HttpResponseMessage Respond(HttpClient browser, (string Template, string Version, string Flow, string Step, string StepTo) task, string response)
        {
            // The field names follow model binding. "TaskResponse.Value" binds the nested
            // response, and the flow, step and target step ids identify the task.
            return browser.PostAsync("CustomForms/Flow/DisplayTask", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "FlowId", task.Flow }, { "FlowStepId", task.Step }, { "FlowStepToId", task.StepTo }, { "VersionId", task.Version }, { "TaskResponse.Value", response }
            })).Result;
        }

        [Fact]
        public void ATaskRespondedThroughTheFlowFormConfirmsTheResponse()
        {
            var task = Database.AddTemplateWithATask("Template " + System.Guid.NewGuid().ToString("N"), "Approve");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var responded = Respond(browser, task, "Approved");

                // An accepted response redirects to the confirmation page instead of showing the
                // form again.
                Assert.Equal(HttpStatusCode.Redirect, responded.StatusCode);
                Assert.Contains("DisplayConfirmationMessage", responded.Headers.Location.ToString());
            }
        }

        [Fact]
        public void TheTaskPageOffersTheResponsesOfItsStep()
        {
            // The extra arguments become the step's responses. Each is offered with the same value
            // and text.
            var task = Database.AddTemplateWithATask("Template " + System.Guid.NewGuid().ToString("N"), "Decide", "Approve", "Reject");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string page = browser.GetStringAsync("CustomForms/Flow/DisplayTask?flowId=" + task.Flow + "&taskId=" + task.Step + "&taskToId=" + task.StepTo).Result;

                Assert.Contains("<option value=\"Approve\">Approve</option>", page);
                Assert.Contains("<option value=\"Reject\">Reject</option>", page);
            }
        }

        [Fact]
        public void TheStartFormAndTheTaskLabelTheDataItemsWithTheirNames()
        {
            var task = Database.AddTemplateWithATask("Template " + System.Guid.NewGuid().ToString("N"), "Check");
            // The data item belongs to the flow. The start form shows its label, and the task page
            // also shows its value 125.
            Database.AddDataItem(task.Version, task.Flow, "Amount", "125");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var start = browser.GetStringAsync("CustomForms/Flow/Start?templateId=" + task.Template + "&versionId=" + task.Version).Result;
                var taskPage = browser.GetStringAsync("CustomForms/Flow/DisplayTask?flowId=" + task.Flow + "&taskId=" + task.Step + "&taskToId=" + task.StepTo).Result;

                // "Data[0].Value" is the indexed name that binds the first data item. The brackets
                // are escaped because this is a regex.
                Assert.Matches("<label>Amount <input[^>]*name=\"Data\\[0\\].Value\"", start);
                Assert.Matches("<label>Amount <input[^>]*name=\"Data\\[0\\].Value\"[^>]*value=\"125\"", taskPage);
            }
        }

        [Fact]
        public void AnEmptyResponseIsRefusedWithTheSitesMessage()
        {
            var task = Database.AddTemplateWithATask("Template " + System.Guid.NewGuid().ToString("N"), "Decide", "Approve", "Reject");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // An empty response shows the form again with 200 and the message key
                // InvalidTaskResponse; it does not redirect.
                var responded = Respond(browser, task, "");

                Assert.Equal(HttpStatusCode.OK, responded.StatusCode);
                Assert.Contains("class=\"error\">InvalidTaskResponse</p>", responded.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void AnAttachmentUploadedToAFlowIsDownloaded()
        {
            var task = Database.AddTemplateWithATask("Template " + System.Guid.NewGuid().ToString("N"), "Read");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var file = new MultipartFormDataContent();
                file.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("attached text")), "file", "note.txt");
                var uploaded = browser.PostAsync("Attachments/UploadAttachment?flowId=" + task.Flow + "&maxAttachmentSize=1000", file).Result.Content.ReadAsStringAsync().Result;
                // The new attachment's id is taken from the data-id in the upload reply, in the
                // 36-character GUID form.
                var id = System.Text.RegularExpressions.Regex.Match(uploaded, "data-id=\"([0-9a-f-]{36})\"").Groups[1].Value;
                var downloaded = browser.GetByteArrayAsync("Attachments/Download?idFile=" + id + "&fileVersion=0&flowId=" + task.Flow).Result;

                Assert.Contains("data-result=\"OK\"", uploaded);
                Assert.Equal("attached text", Encoding.UTF8.GetString(downloaded));
            }
        }
    }
}
