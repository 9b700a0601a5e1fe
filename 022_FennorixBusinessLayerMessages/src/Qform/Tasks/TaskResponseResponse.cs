/*
 * A key and value response option, plus a comment-required flag.
 */
namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    public class TaskResponseResponse
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public bool CommentRequired { get; set; }
    }
}
