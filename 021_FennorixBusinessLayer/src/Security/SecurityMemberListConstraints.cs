namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// Which members are listed: by name (anywhere in it with UseLike), of one type, only the
    /// enabled ones, at most MaxCount (0 for all).
    /// </summary>
    public class SecurityMemberListConstraints
    {
        public string Name { get; set; }

        public bool UseLike { get; set; }

        public Qframework.Common.SecurityMemberType? MemberType { get; set; }

        public bool OnlyEnabled { get; set; }

        public int MaxCount { get; set; }
    }
}
