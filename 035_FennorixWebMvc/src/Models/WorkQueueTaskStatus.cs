namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// Values are explicit integers, so renumbering changes stored or compared numbers; per these
    /// comments Taken also covers tasks that TakenByMe describes.
    /// </summary>
    public enum WorkQueueTaskStatus
    {
        /// <summary>
        /// A task that has not been taken by anyone
        /// </summary>
        Active = 0,

        /// <summary>
        /// A task that has been taken by me or someone else
        /// </summary>
        Taken = 1,

        /// <summary>
        /// A task that has been taken by me
        /// </summary>
        TakenByMe = 2,

        /// <summary>
        /// A task that has been completed, but not yet filed
        /// </summary>
        Filed = 3,
        AssignedToMe,
        AssignedToUser,
        AssignedToNobody,
        Worked
    }
}
