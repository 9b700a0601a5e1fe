using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using DocuSign.eSign.Client;
using DocuSign.eSign.Model;
using Fennorix.Integrations.Common;
using Fennorix.Integrations.DocuSign;
using Fennorix.Integrations.Google;
using Fennorix.Integrations.Google.Calendar;
using Fennorix.Integrations.Microsoft.Outlook.Calendar;
using Fennorix.Integrations.OpenAI;
using Fennorix.Integrations.Slack;
using Fennorix.Integrations.Trello;
using Fennorix.Integrations.WhatsApp;
using Fennorix.Integrations.WhatsApp.DTOs;
using Fennorix.Integrations.WhatsApp.Requests;
using Fennorix.Integrations.WhatsApp.Response;
using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Services;
using Microsoft.Graph;
using Microsoft.Graph.Users.Item.Events.Item.Cancel;
using Qframework.Common.Exceptions;
using Xunit;
using Credentials = Fennorix.Integrations.DocuSign.Credentials;
using GraphEvent = Microsoft.Graph.Models.Event;

namespace Fennorix.Integrations.Tests
{
    /// <summary>
    /// The connectors with fixed service URLs, each through its own client interface.
    /// </summary>
    public class ClientInterfaceTests
    {
        /// <summary>
        /// Records the card it is given and refuses every comment. The members that throw
        /// NotSupportedException are ones these tests must never reach, so an unexpected call fails
        /// the test.
        /// </summary>
        private class FakeTrello : ITrelloConnection
        {
            public Card Created;
            /// <summary>
            /// "Other" comes before "Sales", so a connector that took the first board would give b0
            /// and fail the assertion on b1.
            /// </summary>
            public Task<List<TrelloObject>> GetBoardsFromTrello() => Task.FromResult(new List<TrelloObject> { new TrelloObject { Id = "b0", Name = "Other" }, new TrelloObject { Id = "b1", Name = "Sales" } });
            public Task<List<TrelloObject>> GetListFromBoard(string boardId) => Task.FromResult(new List<TrelloObject> { new TrelloObject { Id = boardId + "-todo", Name = "To do" } });
            /// <summary>
            /// The second label has an empty name. Only "Urgent" is asked for, so only l1 may end
            /// up on the card.
            /// </summary>
            public Task<List<TrelloObject>> GetLabelsFromBoard(string boardId) => Task.FromResult(new List<TrelloObject> { new TrelloObject { Id = "l1", Name = "Urgent" }, new TrelloObject { Id = "l2", Name = "" } });
            public Task<List<TrelloMember>> GetBoardMembers(string boardId) => Task.FromResult(new List<TrelloMember> { new TrelloMember { Id = "m1", UserName = "ana" } });
            public Task<HttpResponseMessage> CreateCard(Card trelloCard)
            {
                Created = trelloCard;
                // The connector's return value is the "id" from this body, "card-9"; the name in
                // it is not checked.
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"id\":\"card-9\",\"name\":\"x\"}") });
            }
            /// <summary>
            /// Every comment gets 401, so both comment calls below must come back as a refusal.
            /// </summary>
            public Task<HttpResponseMessage> AddCommentToCard(string cardId, string comment) => Task.FromResult(new HttpResponseMessage(HttpStatusCode.Unauthorized));
            public Task<TrelloObject> GetTrelloBoardFromCardId(string cardId) => throw new NotSupportedException();
            public Task<HttpResponseMessage> DeleteCard(string cardId) => throw new NotSupportedException();
            public Task<HttpResponseMessage> MoveCard(string cardId, string columnId) => throw new NotSupportedException();
            public Task<HttpResponseMessage> AddMemberToCard(string cardId, string memberId) => throw new NotSupportedException();
            public Task<HttpResponseMessage> DeleteMemberFromCard(string cardId, string memberToDeleteID) => throw new NotSupportedException();
        }

        [Fact]
        public void TrelloCreatesTheCardWithResolvedIdsAndMapsRefusals()
        {
            var trello = new FakeTrello();
            var connector = new TrelloConnector(trello);

            // The empty member name must not resolve to anyone, leaving only m1.
            string id = connector.CreateCard(new Card { Name = "Call", BoardName = "Sales", ListName = "To do", LabelNames = new List<string> { "Urgent" }, MemberUsersNames = new List<string> { "ana", "" } });

            Assert.Equal("card-9", id);
            Assert.Equal(new[] { "b1", "b1-todo" }, new[] { trello.Created.BoardId, trello.Created.ListId });
            Assert.Equal(new[] { "l1" }, trello.Created.LabelIds);
            Assert.Equal(new[] { "m1" }, trello.Created.MemberIds);
            // The connector's methods are synchronous and surface a task failure as
            // AggregateException, so the refusal is its InnerException.
            Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => connector.AddNewCommentToCard("card-9", "hi")).InnerException);
            // An empty comment also ends as FunctionalException; the test does not tell whether
            // that comes from the 401 or from an earlier check.
            Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => connector.AddNewCommentToCard("card-9", "")).InnerException);
        }

        [Fact]
        public void TrelloCreatesACardWithoutMembers()
        {
            var trello = new FakeTrello();

            // MemberUsersNames is left unset. MemberIds must still be an empty collection, because
            // Assert.Empty does not accept null.
            string id = new TrelloConnector(trello).CreateCard(new Card { Name = "Call", BoardName = "Sales", ListName = "To do", LabelNames = new List<string>() });

            Assert.Equal("card-9", id);
            Assert.Empty(trello.Created.MemberIds);
        }

        private class FakeWhatsApp : IWhatsAppClient
        {
            public List<SendMessageRequest> Sent = new List<SendMessageRequest>();
            public Task<SendMessageResponse> SendMessageAsync(IEnumerable<SendMessageRequest> messages)
            {
                Sent.AddRange(messages);
                // The ids are "SM" plus the position in the whole Sent list, so two recipients
                // give SM0 and SM1.
                return Task.FromResult(new SendMessageResponse(Sent.Select((m, i) => "SM" + i), Sent.Select(m => m.To), new string[0]));
            }
            public Task<SendMessageResponse> SendMessageWithTemplateAsync(IEnumerable<SendMessageWithTemplateRequest> messages) => throw new NotSupportedException();
            public Task<GetMessageStatusResponse> GetMessageStatusAsync(IEnumerable<GetMessageStatusRequest> requests) => throw new NotSupportedException();
        }

        [Fact]
        public void WhatsAppSendsOneMessagePerRecipientAndRejectsAnInvalidMessageBeforeSending()
        {
            var client = new FakeWhatsApp();
            var whatsApp = new WhatsAppIntegration(client);

            // One number has a leading "+" and one has not. Both are accepted and passed on
            // unchanged as To.
            var response = whatsApp.SendWhatsAppMessage(new SendMessageDTO { Body = "Hello", Recipients = new[] { "+34600000001", "34600000002" } });

            Assert.Equal(SendMessageResponseStatus.Sent, response.GetStatus());
            Assert.Equal(new[] { "+34600000001", "34600000002" }, client.Sent.Select(m => m.To));
            Assert.All(client.Sent, m => Assert.Equal("Hello", m.Body));

            // Both the blank body and the short number are invalid. This failure is nested one
            // level deeper than the Google one: AggregateException, then an inner exception, then
            // the IntegrationAggregateException.
            var failure = Assert.Throws<AggregateException>(() => whatsApp.SendWhatsAppMessage(new SendMessageDTO { Body = " ", Recipients = new[] { "600-000" } }));
            Assert.IsType<IntegrationAggregateException>(failure.InnerException.InnerException);
            // The count is still 2, from the first call, so nothing from the invalid message
            // reached the client.
            Assert.Equal(2, client.Sent.Count);
        }

        private class FakeOpenAI : IOpenAIClient
        {
            public Exception Failure;
            public Task<ModerationResponse> Moderate(ModerationRequest request)
            {
                if (Failure != null) throw Failure;
                var result = new ModerationResult { Flagged = true };
                // self-harm has the highest score (0.95) but is not flagged, so it must be left
                // out of FlaggedCategories.
                result.Categories = new Dictionary<string, bool> { { "hate", true }, { "violence", true }, { "self-harm", false } };
                // violence (0.9) is above hate (0.2), so the flagged categories are expected in
                // the order violence, hate.
                result.CategoryScores = new Dictionary<string, float> { { "hate", 0.2f }, { "violence", 0.9f }, { "self-harm", 0.95f } };
                return Task.FromResult(new ModerationResponse { Results = { result } });
            }
            public Task<ChatResponse> ChatCompletion(ChatRequest request) => throw new NotSupportedException();
        }

        [Fact]
        public void OpenAIModerationListsFlaggedCategoriesByScoreAndMapsQuotaErrors()
        {
            var client = new FakeOpenAI();
            var openAI = new OpenAIIntegration(client);

            var output = openAI.Moderate("text");

            Assert.True(output.Flagged);
            Assert.Equal(new[] { "violence", "hate" }, output.FlaggedCategories);

            // From here every Moderate call throws. A quota error must become a
            // FunctionalException that keeps the original as its inner exception.
            client.Failure = new TooManyRequestsException("quota");
            var failure = Assert.Throws<AggregateException>(() => openAI.Moderate("text"));
            Assert.IsType<FunctionalException>(failure.InnerException);
            Assert.IsType<TooManyRequestsException>(failure.InnerException.InnerException);
        }

        private class FakeGoogle : IGoogleClient
        {
            public string CalendarId;
            public Event Body;
            /// <summary>
            /// A real CalendarService with default settings. The fake never uses it to send
            /// anything.
            /// </summary>
            public CalendarService CreateCalendarClient(ConnectionAttributes connectionAttributes) => new CalendarService(new BaseClientService.Initializer());
            public Task<Event> CreateEventAsync(CalendarService calendarService, Event requestBody, string calendarId)
            {
                CalendarId = calendarId;
                Body = requestBody;
                return Task.FromResult(new Event { Id = "evt-1" });
            }
            public Task<string> DeleteEventAsync(CalendarService calendarService, string calendarId, string eventId) => throw new NotSupportedException();
            public Task<Event> UpdateEventAsync(CalendarService calendarService, Event requestBody, string calendarId) => throw new NotSupportedException();
            public Task<Event> GetEventAsync(CalendarService calendarService, string calendarId, string eventId) => throw new NotSupportedException();
        }

        [Fact]
        public void GoogleCalendarCreatesTheEventInTheOrganizersCalendarAndReportsEveryInvalidValue()
        {
            var client = new FakeGoogle();
            var attributes = new ConnectionAttributes { UserEmail = "boss@example.org", ClientEmail = "svc@project.iam.example.com", ClientId = "1", ProjectId = "p", PrivateKeyId = "k", PrivateKey = "key" };
            var start = new DateTimeOffset(2025, 3, 1, 10, 0, 0, TimeSpan.Zero);

            // The calendar id is null, so the event must go to the organizer's address, which is
            // checked below.
            var response = new CreateEventHandler(client).Handle(new CreateEventCommand(attributes, null, start, start.AddHours(1), "d", "Room 1", "Review", false, true, "boss@example.org", new List<string> { "a@example.org" }));

            Assert.Equal("evt-1", response.GetValue());
            Assert.Equal("boss@example.org", client.CalendarId);
            Assert.Equal(new[] { "a@example.org" }, client.Body.Attendees.Select(a => a.Email));
            Assert.Equal(GoogleConstants.MeetConferenceSolutionKey, client.Body.ConferenceData.CreateRequest.ConferenceSolutionKey.Type);
            // The start is passed through as the same DateTimeOffset, with no shift.
            Assert.Equal(start, client.Body.Start.DateTimeDateTimeOffset);

            // The start equals the end, the organizer is not an address and the attendee is "bad".
            // All the problems come back together in one IntegrationAggregateException, three
            // here, not just the first.
            var failure = Assert.Throws<AggregateException>(() => new CreateEventHandler(client).Handle(new CreateEventCommand(attributes, "c1", start, start, "d", "l", "s", false, false, "nobody", new List<string> { "bad" })));
            var errors = Assert.IsType<IntegrationAggregateException>(failure.InnerException);
            Assert.Equal(3, errors.InnerExceptions.Count);
        }

        private class FakeOutlook : IOutlookConectionClient
        {
            public GraphEvent Body;
            /// <summary>
            /// The scheduler gets null and only passes it back to this fake, so it must not use the
            /// client itself.
            /// </summary>
            public GraphServiceClient CreateGraphClient(MeetingManager meetingManager) => null;
            public Task<GraphEvent> CreateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, GraphEvent requestBody)
            {
                Body = requestBody;
                return Task.FromResult(new GraphEvent { Id = "AAMk1" });
            }
            public Task<GraphEvent> UpdateEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, GraphEvent requestBody) => throw new NotSupportedException();
            public Task CancelEventClient(MeetingManager meetingManager, GraphServiceClient graphClient, CancelPostRequestBody requestBody) => throw new NotSupportedException();
        }

        [Fact]
        public void OutlookSchedulesTheMeetingWithRequiredAttendeesAndUtcTimes()
        {
            var client = new FakeOutlook();
            // The null attendee must be dropped; Single() below fails if it was kept.
            var attendees = new List<string> { "ana.garcia@example.org", null };

            string id = new EventScheduler(client).ScheduleMeeting(EmailDataDTO.ForCreateMeeting(new DateTime(2025, 5, 1, 14, 30, 0), new DateTime(2025, 5, 1, 15, 0, 0), "c", "s", "t", "Sync", "<p>Agenda</p>", "Room", true, attendees, "boss@example.org"));

            Assert.Equal("AAMk1", id);
            // The DateTime has no kind and goes out with its clock time unchanged, labelled "UTC".
            // 14:30 stays 14:30.
            Assert.Equal("2025-05-01T14:30:00", client.Body.Start.DateTime);
            Assert.Equal("UTC", client.Body.End.TimeZone);
            var attendee = client.Body.Attendees.Single();
            // The display name is the part of the address before "@".
            Assert.Equal("ana.garcia", attendee.EmailAddress.Name);
            Assert.Equal(global::Microsoft.Graph.Models.AttendeeType.Required, attendee.Type);

            // The start equals the end and there are no attendees; the scheduling call must refuse
            // it as a FunctionalException.
            Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => new EventScheduler(client).ScheduleMeeting(EmailDataDTO.ForCreateMeeting(DateTime.Today, DateTime.Today, "c", "s", "t", "x", "", "", false, new List<string>(), "boss@example.org"))).InnerException);
        }

        /// <summary>
        /// Returns a GUID because GetDocumentToSignStatus refuses ids that are not GUIDs, as the
        /// last assertion shows.
        /// </summary>
        private class FakeDocuSign : IDocuSignConnection
        {
            public EnvelopeDefinition Sent;
            public string SendEnvelope(EnvelopeDefinition env)
            {
                Sent = env;
                return "2f6f7d44-0d1a-4b8e-9d53-3c9c7e8f0a11";
            }
            public Envelope GetEnvelope(string envelopeId) => new Envelope { Status = "completed", SentDateTime = "2025-01-02T10:00:00Z", StatusChangedDateTime = "2025-01-03T10:00:00Z" };
            public global::DocuSign.eSign.Client.Auth.OAuth.OAuthToken AuthenticateWithJwt(Credentials credentials) => throw new NotSupportedException();
            public void InitializeUserAccount(Credentials credentials) => throw new NotSupportedException();
            public DocuSignClient CreateDocuSignClient() => throw new NotSupportedException();
            public void InitializeEnvelopeApi() => throw new NotSupportedException();
            public void UpdateEnvelope(string envelopeId, Envelope envelopeUpdated) => throw new NotSupportedException();
            public void InitializeAccessToken(Credentials credentials) => throw new NotSupportedException();
            public Stream GetDocuments(string envelopeId) => throw new NotSupportedException();
        }

        [Fact]
        public void DocuSignSendsTheEnvelopeWithOrderedSignersAndRefusesOtherFileTypes()
        {
            var connection = new FakeDocuSign();
            var docuSign = new DocuSignIntegration(connection);
            // Builds the same envelope each time; only the file name changes.
            EnvelopeInformation Envelope(string fileName) => new EnvelopeInformation
            {
                EmailSubject = "Please sign",
                Documents = new List<Fennorix.Integrations.DocuSign.DocumentDTO> { new Fennorix.Integrations.DocuSign.DocumentDTO(fileName, new byte[] { 1, 2 }) },
                SignersEmails = new List<string> { "a@example.org", "", "b@example.org" },
                SignersNames = new List<string> { "Ana", "", "Bea" },
                SignersOrder = new List<int> { 2, 1 },
                CarbonCopyEmails = new List<string>(),
                CarbonCopyNames = new List<string>(),
                Expiration = new ExpirationInputDTO(),
                Reminder = new ReminderInputDTO()
            };

            string envelopeId = docuSign.SendDocumentToBeSigned(Envelope("Contract.PDF"));

            Assert.Equal("2f6f7d44-0d1a-4b8e-9d53-3c9c7e8f0a11", envelopeId);
            Assert.Equal("sent", connection.Sent.Status);
            // "Contract.PDF" gives the extension "pdf": lower case, without the dot.
            Assert.Equal("pdf", connection.Sent.Documents.Single().FileExtension);
            Assert.Equal(new[] { "a@example.org:2", "b@example.org:3" }, connection.Sent.Recipients.Signers.Select(s => s.Email + ":" + s.RoutingOrder));
            // Empty carbon-copy lists give null rather than an empty list.
            Assert.Null(connection.Sent.Recipients.CarbonCopies);
            // Unlike most connectors here, DocuSign refusals are thrown directly and not wrapped
            // in AggregateException.
            Assert.Throws<FunctionalException>(() => docuSign.SendDocumentToBeSigned(Envelope("tool.exe")));
            Assert.Equal("completed", docuSign.GetDocumentToSignStatus(envelopeId).Status);
            Assert.Throws<FunctionalException>(() => docuSign.GetDocumentToSignStatus("not-a-guid"));
        }

        private class FakeSlackBot : ISlackServiceBotUser
        {
            public string Posted;
            public Task<ChannelList> ListChannels() => Task.FromResult(new ChannelList { Channels = { new ChannelList.Channel { Name = "general", Id = "C01" } } });
            public Task<string> PostMessage(string json)
            {
                Posted = json;
                return Task.FromResult("1700000000.000100");
            }
            public void InitializeBotUser(string userOAuthToken) => throw new NotSupportedException();
        }

        [Fact]
        public void SlackBotPostsToTheChannelIdOfTheGivenNameAndRefusesUnknownChannels()
        {
            var service = new FakeSlackBot();
            var bot = new BotUser(service);

            // The channel name is trimmed and resolved to its id. That id replaces the "channel"
            // value in the JSON, and the last argument is added as thread_ts.
            string ts = bot.PostMessageFormatted("{\"channel\":\"x\",\"blocks\":[]}", " general ", "1699.1");

            Assert.Equal("1700000000.000100", ts);
            var posted = Newtonsoft.Json.Linq.JObject.Parse(service.Posted);
            Assert.Equal("C01", (string)posted["channel"]);
            Assert.Equal("1699.1", (string)posted["thread_ts"]);
            // A channel name missing from ListChannels is refused before anything is posted.
            Assert.IsType<FunctionalException>(Assert.Throws<AggregateException>(() => bot.PostMessage("hi", "random")).InnerException);
        }
    }
}
