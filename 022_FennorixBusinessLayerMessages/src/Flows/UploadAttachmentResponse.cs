/*
 * Attachment data returned after an upload, extended with the user who uploaded it; UploadedBy
 * stays null until assigned.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public class UploadAttachmentResponse : AttachmentMessageBase
    {
        private SimpleUserMessage uploadedBy_;

        public SimpleUserMessage UploadedBy
        {
            get
            {
                return this.uploadedBy_;
            }
            set
            {
                this.uploadedBy_ = value;
            }
        }
    }
}
