namespace Fennorix.BusinessLayer.Messages
{
    /// <summary>
    /// Names the back end and the sites share.
    /// </summary>
    public static class BusinessLayerMessages
    {
        /// <summary>
        /// The public system parameter holding the tenant's logo (JSON: Value in base64, ContentType).
        /// </summary>
        public const string LogoParameterName = "Logo";

        /// <summary>
        /// The public system parameter holding the tenant's small logo (same form).
        /// </summary>
        public const string MiniLogoParameterName = "MiniLogo";
    }
}
