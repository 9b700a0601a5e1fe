using System;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    public partial class StageAction
    {
        /// <summary>
        /// An action without an id; nothing else is set here.
        /// </summary>
        public StageAction()
        {
        }

        /// <summary>
        /// The action id goes to the base; nothing else is set.
        /// </summary>
        public StageAction(Guid actionId) : base(actionId)
        {
        }
    }
}
