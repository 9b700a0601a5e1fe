namespace Fennorix.Common
{
    /// <summary>
    /// The kind of an action taken on a flow step: the answer of a task, a timed or notification
    /// action, a redirection or an inquiry.
    /// </summary>
    public enum ActionType
    {
        AttendActivity,
        AssignStep,
        Redirect,
        Inquiry,
        Repproved,
        Timed,
        Timeout,
        Notification,
        Notify,
        Inform,
        Remind
    }
}
