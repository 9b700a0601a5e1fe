/*
 * Offers blocking card operations: create, delete, comment, move, and add or remove a member. They
 * take readable board, list, label and member names and turn them into Trello ids before calling
 * ITrelloConnection. Each public method runs its private async counterpart on the thread pool and
 * waits for it. The async methods validate input, resolve names by fetching board data and
 * matching it exactly, send the change, then pass the status to HandleStatusCodeError. A lookup
 * that finds no match throws FunctionalException before any change is sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Fennorix.Common.Integrations;
using Qframework.Common.Exceptions;

namespace Fennorix.Integrations.Trello
{
    public class TrelloConnector
    {
        private const string ApiBaseUrl = "https://api.trello.com/1";
        private readonly HttpClient _client;
        /// <summary>
        /// Every API call goes through this connection, which either constructor sets once.
        /// </summary>
        private ITrelloConnection _trelloConection;

        /// <summary>
        /// Builds a TrelloConnection whose UrlCredentials is ?key=&lt;escaped
        /// key&gt;&amp;token=&lt;escaped token&gt;. A null key or token throws
        /// ArgumentNullException, with the key checked first; empty strings pass.
        /// </summary>
        public TrelloConnector(string apiKey, string token)
        {
            _trelloConection = new TrelloConnection
            {
                UrlCredentials = "?key=" + Uri.EscapeDataString(apiKey ?? throw new ArgumentNullException(nameof(apiKey))) +
                                 "&token=" + Uri.EscapeDataString(token ?? throw new ArgumentNullException(nameof(token)))
            };
        }

        /// <summary>
        /// Uses the given connection as it is, with no null check.
        /// </summary>
        public TrelloConnector(ITrelloConnection trelloConnection)
        {
            _trelloConection = trelloConnection;
        }
        public void DeleteCard(string cardId)
        {
            // Task.Run lets the async chain run on the thread pool, and Wait blocks until it ends.
            // Exceptions such as FunctionalException reach the caller wrapped in an
            // AggregateException.
            Task.Run(() => DeleteCardAsync(cardId)).Wait();
        }

        public string CreateCard(Card trelloCard)
        {
            // Returns the id Trello gave the new card. Result blocks the same way and also wraps
            // failures in an AggregateException.
            return Task.Run(async () => await CreateCardAsync(trelloCard)).Result;
        }

        public void AddNewCommentToCard(string cardId, string text)
        {
            Task.Run(() => AddNewCommentToCardAsync(cardId, text)).Wait();
        }

        public void MoveCard(string cardId, string listName)
        {
            // listName is the name of a list on the card's current board, not an id.
            Task.Run(() => MoveCardAsync(cardId, listName)).Wait();
        }

        public void AddMemberToCard(string cardId, string memberName)
        {
            // memberName is compared with the UserName of the board's members.
            Task.Run(() => AddMemberToCardAsync(cardId, memberName)).Wait();
        }

        public void DeleteMemberFromCard(string cardId, string memberName)
        {
            Task.Run(() => DeleteMemberFromCardAsync(cardId, memberName)).Wait();
        }

        #region Async Methods
        private async Task DeleteCardAsync(string cardId)
        {
            ValidateCardId(cardId);

            HttpResponseMessage response = await _trelloConection.DeleteCard(cardId);

            HandleStatusCodeError(response.StatusCode);
        }

        private async Task<string> CreateCardAsync(Card trelloCard)
        {
            // SetBoardId must run first, because the list, label and member lookups below all read
            // trelloCard.BoardId. The Card is changed in place, so the caller's object ends up
            // holding the resolved ids.
            await SetBoardId(trelloCard);
            trelloCard.ListId = await GetListId(trelloCard.BoardId, trelloCard.ListName);
            await SetLabelsIds(trelloCard);
            await SetMembersIds(trelloCard);

            HttpResponseMessage response = await _trelloConection.CreateCard(trelloCard);

            // Throws for 4xx and 5xx before the body is parsed, so parsing only sees a successful
            // reply.
            HandleStatusCodeError(response.StatusCode);

            string responseData = await response.Content.ReadAsStringAsync();

            // Only the top-level id property is used. GetProperty throws KeyNotFoundException if
            // the reply has no such property.
            JsonElement responseElement = JsonDocument.Parse(responseData).RootElement;
            responseElement = responseElement.GetProperty("id");
            string cardId = responseElement.GetString();

            return cardId;
        }

        private async Task AddNewCommentToCardAsync(string cardId, string text)
        {
            ValidateCardId(cardId);

            // The text is checked after the card id, so when both are missing the card-id error is
            // reported. Whitespace-only text passes.
            if (string.IsNullOrEmpty(text))
            {
                throw new FunctionalException(string.Format(Properties.Resources.ValueGivenForXIsInvalid, Fennorix.Common.Integrations.Properties.Resources.TrelloText));
            }

            var response = await _trelloConection.AddCommentToCard(cardId, text);
            HandleStatusCodeError(response.StatusCode);
        }

        private async Task MoveCardAsync(string cardId, string listName)
        {
            ValidateCardId(cardId);
            // The list is looked up on the board that holds the card now, so a card can only be
            // moved by name to a list on that same board.
            string boardId = await GetBoardIdWithCardId(cardId);
            string listId = await GetListId(boardId, listName);

            HttpResponseMessage response = await _trelloConection.MoveCard(cardId,listId);


            HandleStatusCodeError(response.StatusCode);
        }


        private async Task AddMemberToCardAsync(string cardId, string memberName)
        {
            ValidateCardId(cardId);
            // The member is resolved on the card's own board, found from the card id.
            string boardId = await GetBoardIdWithCardId(cardId);
            string memberId = await GetMemberToAddId(boardId, memberName);

            HttpResponseMessage response = await _trelloConection.AddMemberToCard(cardId, memberId);

            HandleStatusCodeError(response.StatusCode);
        }

        private async Task DeleteMemberFromCardAsync(string cardId, string memberName)
        {
            ValidateCardId(cardId);
            string boardId = await GetBoardIdWithCardId(cardId);
            string memberToDeleteId = await GetMemberToDeleteId(boardId, memberName);
            HttpResponseMessage response = await _trelloConection.DeleteMemberFromCard(cardId, memberToDeleteId);

            HandleStatusCodeError(response.StatusCode);
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Rebuilds LabelIds from scratch. Every board label with a non-empty name that appears in
        /// LabelNames adds its id, and a requested name with no matching label is skipped without
        /// error. For example, LabelNames ["Bug","Urgent"] on a board that only has Bug gives one
        /// id, and two board labels both named Bug would give two.
        /// </summary>
        private async Task SetLabelsIds(Card trelloCard)
        {
            trelloCard.LabelIds = new List<string>();
            var responseDataObject = await _trelloConection.GetLabelsFromBoard(trelloCard.BoardId);

            foreach (var trelloObject in responseDataObject.Where(x => !string.IsNullOrEmpty(x.Name)))
            {
                string id = trelloObject.Id;
                string name = trelloObject.Name;

                if (trelloCard.LabelNames.Contains(name))
                {
                    trelloCard.LabelIds.Add(id);
                }
            }
        }

        /// <summary>
        /// The first of the token user's boards whose name equals BoardName under ordinal,
        /// case-sensitive comparison wins and ends the search. If none matches, it throws
        /// BoardNotFound with the requested name.
        /// </summary>
        private async Task SetBoardId(Card trelloCard)
        {
            var responseDataObject = await _trelloConection.GetBoardsFromTrello();

            foreach (var trelloObject in responseDataObject)
            {
                string id = trelloObject.Id;
                string name = trelloObject.Name;

                if (name.Equals(trelloCard.BoardName))
                {
                    trelloCard.BoardId = id;
                    return;
                }
            }

            throw new FunctionalException(string.Format(Properties.Resources.BoardNotFound, trelloCard.BoardName));
        }

        /// <summary>
        /// Asks Trello which board holds the card and uses only the Id of the returned object.
        /// </summary>
        private async Task<string> GetBoardIdWithCardId(string cardId)
        {
            var responseDataObject = await _trelloConection.GetTrelloBoardFromCardId(cardId);
            string boardId = responseDataObject.Id;

            return boardId;
        }

        /// <summary>
        /// Returns the id of the first list on the board whose name equals listName by ordinal
        /// comparison, so "Done" does not match "done". With no match it throws ListNotFound.
        /// </summary>
        private async Task<string> GetListId(string boardId, string listName)
        {
            var responseDataObject = await _trelloConection.GetListFromBoard(boardId);

            foreach (var trelloObject in responseDataObject)
            {
                string id = trelloObject.Id;
                string name = trelloObject.Name;

                if (listName.Equals(name))
                {
                    return id;
                }
            }

            throw new FunctionalException(string.Format(Properties.Resources.ListNotFound, listName));
        }

        /// <summary>
        /// A null MemberUsersNames counts as no members, and blank entries are skipped. Each
        /// remaining username must match a board member's UserName exactly, or creation stops with
        /// MemberCouldNotBeFound. Members are fetched once and searched per name, and a username
        /// listed twice adds its id twice.
        /// </summary>
        private async Task SetMembersIds(Card trelloCard)
        {
            trelloCard.MemberIds = new List<string>();

            List<TrelloMember> members = await _trelloConection.GetBoardMembers(trelloCard.BoardId);

            foreach (var username in (trelloCard.MemberUsersNames ?? Enumerable.Empty<string>()).Where(x => !string.IsNullOrEmpty(x)))
            {
                TrelloMember member = members.FirstOrDefault(x => x.UserName == username);

                if (member == null)
                {
                    throw new FunctionalException(string.Format(Properties.Resources.MemberCouldNotBeFound, username));
                }

                trelloCard.MemberIds.Add(member.Id);
            }
        }

        /// <summary>
        /// Scans the board's members in order and returns the id of the first whose UserName equals
        /// memberName. Otherwise it throws MemberCouldNotBeFound.
        /// </summary>
        private async Task<string> GetMemberToAddId(string boardId, string memberName)
        {
            var responseDataObject = await _trelloConection.GetBoardMembers(boardId);

            foreach (TrelloMember trelloObject in responseDataObject)
            {
                string id = trelloObject.Id;
                string name = trelloObject.UserName;

                if (memberName.Equals(name))
                {
                    return id;
                }
            }

            throw new FunctionalException(string.Format(Properties.Resources.MemberCouldNotBeFound, memberName));
        }

        /// <summary>
        /// Checks membership of the board, not of the card, so a board member who is not on the
        /// card still resolves to an id here.
        /// </summary>
        private async Task<string> GetMemberToDeleteId(string boardId, string memberName)
        {
            var responseDataObject = await _trelloConection.GetBoardMembers(boardId);

            foreach (TrelloMember trelloObject in responseDataObject)
            {
                string id = trelloObject.Id;
                string name = trelloObject.UserName;

                if (memberName.Equals(name))
                {
                    return id;
                }
            }

            throw new FunctionalException(string.Format(Properties.Resources.MemberCouldNotBeFound, memberName));
        }

        /// <summary>
        /// Rejects only null or empty ids, before any request is made. A whitespace or unknown id
        /// passes, and Trello's status code decides the result.
        /// </summary>
        private static void ValidateCardId(string cardId)
        {
            if (string.IsNullOrEmpty(cardId))
            {
                throw new FunctionalException(string.Format(Properties.Resources.ValueGivenForXIsInvalid, Fennorix.Common.Integrations.Properties.Resources.TrelloCardId));
            }
        }

        /// <summary>
        /// Groups codes by their hundreds digit: 404 / 100 = 4 takes the client-error branch and
        /// gives NotFound, and 503 / 100 = 5 gives ServiceUnavailable. 201 / 100 = 2 falls to the
        /// default and returns without throwing, as do 1xx and 3xx codes. Client errors become
        /// FunctionalException and server errors become TechnicalException.
        /// </summary>
        private void HandleStatusCodeError(System.Net.HttpStatusCode statusCode)
        {
            switch (((int)statusCode) / 100)
            {
                case 4:
                    switch (statusCode)
                    {
                        case System.Net.HttpStatusCode.BadRequest:
                            throw new FunctionalException(Properties.Resources.BadRequest);
                        case System.Net.HttpStatusCode.Unauthorized:
                            throw new FunctionalException(Properties.Resources.InvalidConnectionData);
                        case System.Net.HttpStatusCode.NotFound:
                            throw new FunctionalException(Properties.Resources.NotFound);
                        case System.Net.HttpStatusCode.RequestTimeout:
                            throw new FunctionalException(Properties.Resources.RequestTimeout);
                        // Any other 4xx code, for example 429, reuses the BadRequest message.
                        default:
                            throw new FunctionalException(Properties.Resources.BadRequest);
                    }
                case 5:
                    switch (statusCode)
                    {
                        case System.Net.HttpStatusCode.InternalServerError:
                            throw new TechnicalException(Properties.Resources.InternalServerError);
                        case System.Net.HttpStatusCode.ServiceUnavailable:
                            throw new TechnicalException(Properties.Resources.ServiceUnavailable);
                        case System.Net.HttpStatusCode.GatewayTimeout:
                            throw new TechnicalException(Properties.Resources.GatewayTimeout);
                        // Any other 5xx code, for example 502, gets the generic technical message.
                        default:
                            throw new TechnicalException(Properties.Resources.TechnicalExceptionErrorMessage);
                    }
                default:
                    break;
            }
        }

        #endregion
    }
}
