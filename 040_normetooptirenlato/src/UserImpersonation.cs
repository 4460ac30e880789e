using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace normeto.opti.renlato
{
    /// <summary>
    /// Runs the code inside its using block as another Windows user (a service account that can
    /// read a shared export folder). ImpersonateValidUser logs the user on and starts acting as
    /// them; Dispose goes back to the current user. Where the logon cannot be made (a wrong
    /// password, or no Windows logon service) ImpersonateValidUser returns false.
    /// </summary>
    public class UserImpersonation : IDisposable
    {
        private const int LOGON32_LOGON_INTERACTIVE = 2;
        private const int LOGON32_PROVIDER_DEFAULT = 0;

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string lpszUsername, string lpszDomain, string lpszPassword, int dwLogonType, int dwLogonProvider, out IntPtr phToken);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        private readonly string user, domain, password;
        private WindowsImpersonationContext context;
        private IntPtr token = IntPtr.Zero;

        public UserImpersonation(string user, string domain, string password)
        {
            this.user = user;
            this.domain = domain;
            this.password = password;
        }

        public bool ImpersonateValidUser()
        {
            try
            {
                if (!LogonUser(user, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, out token))
                    return false;
                context = new WindowsIdentity(token).Impersonate();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Dispose()
        {
            if (context != null)
            {
                context.Undo();
                context.Dispose();
                context = null;
            }
            if (token != IntPtr.Zero)
            {
                try { CloseHandle(token); } catch (Exception) { }
                token = IntPtr.Zero;
            }
        }
    }
}
