/*
 * Holds one attachment's identifier, version, name and raw bytes as a serializable record; each
 * property reads and writes its private field with no checks.
 */
using System;

namespace Fennorix.Export.Messages.Flows
{
    [Serializable]
    [System.CLSCompliant(true)]
    public class AttachmentMessage
    {
        public Guid AttachId
        {
            get { return attachId; }
            set { attachId = value; }
        }
        private Guid attachId;
        public int AttachVersion
        {
            get { return attachVersion; }
            set { attachVersion = value; }
        }
        private int attachVersion;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string name;
        /// <summary>
        /// Returns the stored array itself, so any edit to it changes this message too.
        /// </summary>
        public byte[] Content
        {
            get { return content; }
            set { content = value; }
        }
        private byte[] content;
    }
}
