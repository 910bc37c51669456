/*
 * Copies a SecureString into a plain string through unmanaged memory, then zeroes and frees that
 * memory.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Extensions
{
    public static class SecureStringExtensions
    {
        public static string ConvertToUnsecureString(this SecureString securePassword)
        {
            // A null argument throws ArgumentNullException instead of failing inside the
            // marshalling call.
            if (securePassword == null)
            {
                throw new ArgumentNullException(nameof(securePassword));
            }

            // Starts as IntPtr.Zero so the finally block can run even when the copy throws before
            // the pointer is assigned.
            IntPtr unmanagedString = IntPtr.Zero;
            try
            {
                unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
                return Marshal.PtrToStringUni(unmanagedString);
            }
            finally
            {
                // Runs after the return value has been built, so the string survives while the
                // unmanaged copy is wiped.
                Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);
            }
        }
    }
}
