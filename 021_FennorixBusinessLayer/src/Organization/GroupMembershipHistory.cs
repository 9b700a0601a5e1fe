using System;
using System.Linq;


namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// An object that stores a single entry about a change to group membership.
    /// </summary>
    public class GroupMembershipHistory
    {
        /// <summary>
        /// Nothing here validates input: an unset Date stays DateTime.MinValue and the unset
        /// strings stay null, so readers of an entry must handle both.
        /// </summary>
        private DateTime date;
        private string group;
        private string userName;
        /// <summary>
        /// Backs Added and defaults to false, so an entry whose flag is never assigned reads as a
        /// removal.
        /// </summary>
        private bool add;
        private string modifiedBy;

        /// <summary>
        /// The datestamp of the change being made.
        /// </summary>
        public DateTime Date { get => date; set => date = value; }

        /// <summary>
        /// The code of the group being updated.
        /// </summary>
        public string Group { get => group; set => group = value; }
        /// <summary>
        /// The user account name (domain\\account) of the user account being modified.
        /// </summary>
        public string UserName { get => userName; set => userName = value; }
        /// <summary>
        /// TRUE if being added to group, otherwise being removed from the group.
        /// </summary>
        public bool Added { get => add; set => add = value; }

        /// <summary>
        /// The account name of the user who made the change.
        /// </summary>
        public string ModifiedBy { get => modifiedBy; set => modifiedBy = value; }
    }
}
