/*
 * Package operation wrapping one graph update request; unlike the other operation messages it has
 * no [Serializable] attribute.
 */
using Fennorix.BusinessLayer.Messages.Templates.Actions;

namespace Fennorix.BusinessLayer.Messages.Templates.Operations.Graph
{
    public class UpdateGraphOperationMessage : PackageOperationMessage
    {
        private UpdateGraphRequest graphRequest;

        /// <summary>
        /// GraphRequest stays null until it is assigned.
        /// </summary>
        public UpdateGraphOperationMessage() { }

        public UpdateGraphOperationMessage(UpdateGraphRequest graphRequest)
        {
            this.graphRequest = graphRequest;
        }

        public UpdateGraphRequest GraphRequest { get => graphRequest; set => graphRequest = value; }
    }
}
