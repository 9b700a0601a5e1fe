/*
 * Carries one setting: the maximum allowed attachment size, as an integer.
 */
namespace Fennorix.BusinessLayer.Messages.Qform
{
    public class AttachmentsScopeResponse
    {
        public int MaxAttachmentSize { get; set; }
    }
}
