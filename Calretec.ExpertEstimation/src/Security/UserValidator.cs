/*
 * Checks a user name and password by asking Windows to log the user on. ValidateUser returns a
 * WindowsIdentity when the logon succeeds and null when it fails or the platform is not Windows
 * NT. Its finally block closes the raw logon handle unless that handle is the current process
 * token.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Calretec.ExpertEstimation.Security
{
    public static class UserValidator
    {
        #region Constants
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_LOGON_NETWORK = 3;
        private const int LOGON32_PROVIDER_DEFAULT = 0; 
        #endregion

        #region Public Methods
        /// <summary>
        /// The domain is compared with the machine name, ignoring case: "build01" on machine
        /// BUILD01 gives interactive type 2, and any other name gives network type 3. A null
        /// domainName throws before any logon is attempted.
        /// </summary>
        public static WindowsIdentity ValidateUser(string username, string password, string domainName)
        {
            // Select the logon type. Local logon ( without domain ) is Interactive, otherwise use network type.
            int sLogonType = domainName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase) ? LOGON32_LOGON_INTERACTIVE : LOGON32_LOGON_NETWORK;

            // LogonUser (advapi32) exists only on Windows; elsewhere no Windows sign-in can succeed,
            // so the logon fails as a refused one does.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return null;
            }

            // Starts at zero so the finally block can tell whether LogonUser returned a handle.
            IntPtr newToken = IntPtr.Zero;

            try
            {
                bool fReturn = LogonUser(username,
                                         domainName,
                                         password,
                                         sLogonType,
                                         LOGON32_PROVIDER_DEFAULT,
                                         out newToken);

                // User authentication failed.
                if (fReturn == false)
                {
                    return null;
                }

                return new WindowsIdentity(newToken);

            }
            finally
            {
                if (newToken != IntPtr.Zero)
                {
                    // Skipping the current process token keeps the caller's own token from being
                    // closed.
                    if (WindowsIdentity.GetCurrent().Token.Equals(newToken) == false)
                    {
                        CloseHandle(newToken);
                    }
                }
            }
        } 
        #endregion

        #region PInvoke
        #region LogonUser
        /// <summary>
        /// SetLastError keeps the Win32 error code so Marshal.GetLastWin32Error can read it.
        /// </summary>
        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool LogonUser(
            string lpszUsername,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool CloseHandle(IntPtr hObject);
        #endregion
        #endregion
    }
}
