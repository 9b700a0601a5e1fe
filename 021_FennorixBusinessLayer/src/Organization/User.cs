using System;
using System.Globalization;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A user of a tenant: its logon, contact, state and the cultures its sessions take. As a
    /// security member it holds its id, name, description, state and directory path.
    /// </summary>
    public class User : Fennorix.BusinessLayer.Security.SecurityMember
    {
        public User()
        {
            MemberType = Qframework.Common.SecurityMemberType.User;
        }

        public User(Guid id) : this()
        {
            Id = id;
        }

        /// <summary>
        /// The user a role of one user stands for (the role carries his id and name).
        /// </summary>
        public User(Fennorix.BusinessLayer.Security.SecurityRole role) : this(role.Id)
        {
            Name = role.Name;
        }

        public Guid TenantId { get; set; }

        public string LoginName { get; set; }

        public string Email { get; set; }

        public bool IsGuest { get; set; }

        /// <summary>
        /// The hash of the password of a user that logs on against the platform itself; null for a
        /// directory user.
        /// </summary>
        public string PasswordHash { get; set; }

        public string CultureName { get; set; }

        public string UICultureName { get; set; }

        /// <summary>
        /// The culture named by CultureName, or the invariant culture when none is set.
        /// </summary>
        public CultureInfo Culture
        {
            get { return string.IsNullOrEmpty(CultureName) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(CultureName); }
        }

        /// <summary>
        /// The culture named by UICultureName, or the invariant culture when none is set.
        /// </summary>
        public CultureInfo UICulture
        {
            get { return string.IsNullOrEmpty(UICultureName) ? CultureInfo.InvariantCulture : CultureInfo.GetCultureInfo(UICultureName); }
        }

        /// <summary>
        /// The organization node that holds the user.
        /// </summary>
        public Guid NodeId { get; set; }

        public Guid CalendarId { get; set; }


        /// <summary>
        /// The key an external sign-in provider knows the user by.
        /// </summary>
        public string ExternalProviderKey { get; set; }

        /// <summary>
        /// The user's substitutes and their periods, once filled.
        /// </summary>
        public System.Collections.Generic.List<Substitution> Substitutions { get; set; } = new System.Collections.Generic.List<Substitution>();
    }
}
