/*
 * Decides whether a name and password sign in, and whether a user exists, against the accounts the
 * operating system knows. Both public methods first split the name into domain and user, where the
 * domain defaults to the NetBIOS name given at construction. They then branch on the platform: on
 * Windows they call advapi32 for a network logon or an account lookup, and elsewhere they read
 * libc's shadow and passwd entries and compare a crypt(3) hash. Any exception on either path
 * yields false.
 */
using Fennorix.BusinessLayer.DirectoryServices.Interfaces;
using System;
using System.Runtime.InteropServices;

namespace Fennorix.BusinessLayer.DirectoryServices
{
    /// <summary>
    /// Validates users of a native domain identified by its NetBIOS name, with the accounts the
    /// operating system knows: on Windows through the system logon of the domain's accounts, on
    /// other systems through the local account database (passwd and shadow).
    /// </summary>
    public class NTDomain : IDirectoryService
    {
        /// <summary>
        /// A network logon only checks the credentials and opens no interactive session.
        /// </summary>
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        private readonly string _netBiosName;

        public NTDomain(string netBiosName)
        {
            _netBiosName = netBiosName;
        }

        #region IDirectoryService
        /// <summary>
        /// The user name is "DOMAIN\user" or "user" of this domain; localLogon is returned as
        /// "DOMAIN\user". Any failure is a failed sign-in.
        /// </summary>
        public bool LogOnUser(string userName, string password, out string localLogon)
        {
            string domain, user;
            SplitUserName(userName, out domain, out user);
            // localLogon is set before any check, so callers get it even when sign-in fails; for
            // example "CORP\ann" gives domain "CORP", user "ann" and localLogon "CORP\ann".
            localLogon = string.IsNullOrEmpty(domain) ? user : domain + "\\" + user;

            // Only a null password is rejected here; an empty one still goes to the system check.
            if (string.IsNullOrEmpty(user) || password == null)
            {
                return false;
            }

            try
            {
                if (IsWindows())
                {
                    IntPtr token;
                    if (!LogonUser(user, domain, password, LOGON32_LOGON_NETWORK, LOGON32_PROVIDER_DEFAULT, out token))
                    {
                        return false;
                    }
                    // The token only proves that the logon worked, so it is released at once.
                    CloseHandle(token);
                    return true;
                }

                string storedHash = GetShadowHash(user);
                // By shadow(5) convention a hash starting with "!" or "*" marks a locked or
                // passwordless account, which no password may match.
                if (string.IsNullOrEmpty(storedHash) || storedHash.StartsWith("!") || storedHash.StartsWith("*"))
                {
                    return false;
                }

                // crypt takes the algorithm and salt from the stored hash, so the right password
                // reproduces the stored string exactly; a null result means crypt failed.
                IntPtr computed = crypt(password, storedHash);
                return computed != IntPtr.Zero && Marshal.PtrToStringAnsi(computed) == storedHash;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool ExistsUser(string userName)
        {
            string domain, user;
            SplitUserName(userName, out domain, out user);
            if (string.IsNullOrEmpty(user))
            {
                return false;
            }

            try
            {
                if (IsWindows())
                {
                    int sidSize = 0, domainSize = 0, use;
                    // With empty buffers the call fails but reports the SID size it needs; a size
                    // above zero means the name resolved to an account.
                    LookupAccountName(null, string.IsNullOrEmpty(domain) ? user : domain + "\\" + user, null, ref sidSize, null, ref domainSize, out use);
                    return sidSize > 0;
                }

                // On this path only the user part is looked up, and the domain is ignored.
                return getpwnam(user) != IntPtr.Zero;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        /// <summary>
        /// Splits "DOMAIN\user"; a bare user name belongs to this domain.
        /// </summary>
        private void SplitUserName(string userName, out string domain, out string user)
        {
            domain = _netBiosName;
            user = userName;
            // A null name leaves user null, which both callers reject.
            int separator = userName == null ? -1 : userName.IndexOf('\\');
            if (separator >= 0)
            {
                // Only the first backslash splits the name: "A\b\c" gives domain "A" and user
                // "b\c".
                domain = userName.Substring(0, separator);
                user = userName.Substring(separator + 1);
            }
        }

        private static bool IsWindows()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }

        /// <summary>
        /// The crypt(3) hash of a local account (struct spwd: sp_namp, then sp_pwdp), or null.
        /// </summary>
        private static string GetShadowHash(string user)
        {
            IntPtr entry = getspnam(user);
            // The hash pointer is the second field of struct spwd, so it is read one pointer size
            // past the start of the entry.
            return entry == IntPtr.Zero ? null : Marshal.PtrToStringAnsi(Marshal.ReadIntPtr(entry, IntPtr.Size));
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupAccountName(string lpSystemName, string lpAccountName, byte[] sid, ref int cbSid,
            System.Text.StringBuilder referencedDomainName, ref int cchReferencedDomainName, out int peUse);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr hObject);

        [DllImport("libc")]
        private static extern IntPtr getpwnam(string name);

        [DllImport("libc")]
        private static extern IntPtr getspnam(string name);

        [DllImport("libcrypt.so.1")]
        private static extern IntPtr crypt(string key, string salt);
    }
}
