/*
 * Declares Trello calls keyed by string IDs: the read queries return typed TrelloMember or
 * TrelloObject results, while card changes such as creating, moving, commenting and member edits
 * return the raw HttpResponseMessage, leaving status handling to the caller.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Fennorix.Integrations.Trello
{
    public interface ITrelloConnection
    {
        Task<List<TrelloMember>> GetBoardMembers(string boardId);
        Task<List<TrelloObject>> GetListFromBoard(string boardId);
        Task<List<TrelloObject>> GetBoardsFromTrello();
        /// <summary>
        /// Looks up the board that holds the given card.
        /// </summary>
        Task<TrelloObject> GetTrelloBoardFromCardId(string cardId);
        Task<List<TrelloObject>> GetLabelsFromBoard(string boardId);
        Task<HttpResponseMessage> DeleteCard(string cardId);
        Task<HttpResponseMessage> CreateCard(Card trelloCard);
        Task<HttpResponseMessage> AddCommentToCard(string cardId, string comment);
        Task<HttpResponseMessage> MoveCard(string cardId, string columnId);
        Task<HttpResponseMessage> AddMemberToCard(string cardId, string memberId);
        Task<HttpResponseMessage> DeleteMemberFromCard(string cardId, string memberToDeleteID);
    }
}
