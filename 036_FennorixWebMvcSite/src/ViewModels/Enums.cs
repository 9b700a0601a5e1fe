namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// Values follow declaration order starting at 0.
    /// </summary>
    public enum CustomDashboardType { MyDashboard, PublicDashboard, Personal = MyDashboard }

    public enum ImageRequestType
    {
        /// <summary>
        /// Step class image
        /// </summary>
        StepClassImage,

        /// <summary>
        /// Step class image big
        /// </summary>
        StepClassImageBig,

        /// <summary>
        /// Step image
        /// </summary>
        StepImage,

        /// <summary>
        /// Template graph image
        /// </summary>
        TemplateGraphImage,

        /// <summary>
        /// Flow graph image
        /// </summary>
        FlowGraphImage,

        /// <summary>
        /// Flow graph image for flow simulation
        /// </summary>
        FlowGraphImageSimulation
    }

    public enum ItemType
    {
        PackageView,
        Chart,
        KPI,
        Dashboard,
        WorkQueueInbox
    }

    /// <summary>
    /// Tells the client script whether to show an error message or treat the call as successful.
    /// </summary>
    public enum JsonResultType
    {
        /// <summary>
        /// Indicates an MVC controller has identified an error condition and wants the
        /// client script to display an error message to the user.
        /// </summary>
        Error,

        /// <summary>
        /// Indicated the result of a client side or server side operation has been completed
        /// successfully.
        /// </summary>
        OK
    }

    public enum ValidationError { Invalid, Expired }
    /// <summary>
    /// Members keep declaration order, 0 to 2.
    /// </summary>
    public enum VerificationState
    {
        Initial,
        CodeEntryWithTimer,
        CodeEntryWithResendLink
    }
}
