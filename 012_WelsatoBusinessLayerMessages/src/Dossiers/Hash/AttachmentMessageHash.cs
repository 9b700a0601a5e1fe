/*
 * Serializable pair of an attachment id and its name, with no behaviour.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers.Hash
{
    [Serializable]
    public class AttachmentMessageHash
    {

        public Guid AttachId { get; set; }

        public string Name { get; set; }
    }
}
