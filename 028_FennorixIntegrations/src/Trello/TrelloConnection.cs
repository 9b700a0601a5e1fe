/*
 * Wraps the Trello REST API as one async method per endpoint, each building its URL from
 * ApiBaseUrl, a path and UrlCredentials, then sending the request through a new HttpClient. GET
 * methods deserialize the JSON body with Newtonsoft.Json into TrelloMember or TrelloObject values.
 * POST, PUT and DELETE methods return the raw HttpResponseMessage, so the caller checks the status
 * and reads any body. UrlCredentials has to be set before any call because every URL ends with it;
 * TrelloConnector sets it to a query string holding key and token.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Fennorix.Integrations.Trello
{
    public class TrelloConnection : ITrelloConnection
    {
        public const string ApiBaseUrl = "https://api.trello.com/1";
        /// <summary>
        /// Appended unchanged as the last part of every URL, so it has to start with '?'.
        /// TrelloConnector fills it as ?key=...&amp;token=... with both values escaped. If it is
        /// left null, concatenation adds nothing and requests go out with no credentials.
        /// </summary>
        public string UrlCredentials { get; set; }

        #region GET Endpoints
        public async Task<List<TrelloMember>> GetBoardMembers(string boardId)
        {
            string url = ApiBaseUrl + "/board/" + Uri.EscapeDataString(boardId) + "/members/" + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.GetAsync(url);

                // The body is read and deserialized without looking at the status code, so a reply
                // that is not a JSON array makes DeserializeObject throw.
                string responseData = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<List<TrelloMember>>(responseData);
            }
        }

        /// <summary>
        /// Each returned list carries an id and a name; GetListId in TrelloConnector matches on the
        /// name to find the id.
        /// </summary>
        public async Task<List<TrelloObject>> GetListFromBoard(string boardId)
        {
            string url = ApiBaseUrl + "/board/" + Uri.EscapeDataString(boardId) + "/lists/" + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.GetAsync(url);

                string responseData = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<List<TrelloObject>>(responseData);
            }
        }

        public async Task<TrelloObject> GetTrelloBoardFromCardId(string cardId)
        {
            string url = ApiBaseUrl + "/cards/" + cardId + "/board" + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.GetAsync(url);

                string responseData = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<TrelloObject>(responseData);
            }
        }

        public async Task<List<TrelloObject>> GetBoardsFromTrello()
        {
            // members/me refers to the user who owns the token in UrlCredentials, so the result is
            // that user's boards. SetBoardId searches them by name.
            string url = ApiBaseUrl + "/members/me/boards/" + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.GetAsync(url);

                string responseData = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<List<TrelloObject>>(responseData);
            }
        }

        public async Task<List<TrelloObject>> GetLabelsFromBoard(string boardId)
        {
            // Labels can come back with empty names; SetLabelsIds filters those out before
            // matching.
            string url = ApiBaseUrl + "/board/" + Uri.EscapeDataString(boardId) + "/labels/" + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.GetAsync(url);

                string responseData = await response.Content.ReadAsStringAsync();
                return JsonConvert.DeserializeObject<List<TrelloObject>>(responseData);
            }
        }
        #endregion


        #region DELETE Endpoints

        public async Task<HttpResponseMessage> DeleteCard(string cardId)
        {
            // The response body is never read here. TrelloConnector looks only at the status code.
            string url = ApiBaseUrl + "/cards/" + Uri.EscapeDataString(cardId) + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                HttpResponseMessage response = await client.DeleteAsync(url);

                return response;
            }
        }

        #endregion

        #region POST Endpoints
        public async Task<HttpResponseMessage> CreateCard(Card trelloCard)
        {
            string url = ApiBaseUrl + "/cards" + UrlCredentials;

            // The whole Card is serialized as the request body, so the field names its JSON
            // settings produce are what the API receives. TrelloConnector fills ListId, LabelIds
            // and MemberIds before it calls this.
            string jsonContent = JsonConvert.SerializeObject(trelloCard);
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.PostAsync(url, content);

                // CreateCardAsync reads the new card's id from this response's body.
                return response;
            }
        }

        /// <summary>
        /// Add a new comment in a Card
        /// </summary>
        /// <param name="cardId">CardId</param>
        /// <param name="comment">Comment Text</param>
        public async Task<HttpResponseMessage> AddCommentToCard(string cardId, string comment)
        {
            string url = ApiBaseUrl + "/cards/" + Uri.EscapeDataString(cardId) + "/actions/comments" + UrlCredentials;

            // Serializes to {"text":"..."}; for example, a comment "Done" becomes {"text":"Done"}.
            var requestBody = new { text = comment };

            string jsonContent = JsonConvert.SerializeObject(requestBody);
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.PostAsync(url, content);

                return response;
            }
        }

        /// <summary>
        /// Move a card
        /// </summary>
        /// <param name="cardId">cardId</param>
        /// <param name="columnId">columnId</param>
        public async Task<HttpResponseMessage> MoveCard(string cardId, string columnId)
        {
            string url = ApiBaseUrl + "/cards/" + Uri.EscapeDataString(cardId) + "/" + UrlCredentials;

            // A PUT on the card with {"idList": id} places it in that list. columnId must be a
            // list id, which MoveCardAsync resolves from a list name.
            var requestBody = new { idList = columnId };

            string jsonContent = JsonConvert.SerializeObject(requestBody);
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.PutAsync(url, content);

                return response;
            }
        }

        /// <summary>
        /// Add member to Card
        /// </summary>
        /// <param name="cardId">cardId</param>
        /// <param name="memberId">memberId</param>
        public async Task<HttpResponseMessage> AddMemberToCard(string cardId, string memberId)
        {
            string url = ApiBaseUrl + "/cards/" + Uri.EscapeDataString(cardId) + "/idMembers/" + UrlCredentials;

            // Posting {"value": memberId} to the card's idMembers path adds that member.
            var requestBody = new { value = memberId };

            string jsonContent = JsonConvert.SerializeObject(requestBody);
            var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.PostAsync(url, content);

                return response;
            }
        }
        #endregion

        #region DELETE Endpoints

        /// <summary>
        /// Delete member from Card
        /// </summary>
        /// <param name="cardId">cardId</param>
        /// <param name="memberToDeleteID">memberId</param>
        public async Task<HttpResponseMessage> DeleteMemberFromCard(string cardId, string memberToDeleteID)
        {
            // The member id is the last path segment, e.g.
            // .../cards/c1/idMembers/m1/?key=K&token=T.
            string url = ApiBaseUrl + "/cards/" + Uri.EscapeDataString(cardId) + "/idMembers/" + memberToDeleteID + "/" + UrlCredentials;

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                HttpResponseMessage response = await client.DeleteAsync(url);

                return response;
            }
        }

        #endregion
    }
}
