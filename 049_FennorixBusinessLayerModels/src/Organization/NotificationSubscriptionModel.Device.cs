namespace Fennorix.BusinessLayer.Models.Organization
{
    public partial class NotificationSubscriptionModel
    {
        /// <summary>
        /// The operating system of the subscribing browser, from its user agent.
        /// </summary>
        public string OperativeSystem { get; set; }

        public bool IsActive { get; set; }
    }
}
