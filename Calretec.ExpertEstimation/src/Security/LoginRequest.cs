/*
 * Carries the domain, user name and password of one sign-in attempt as plain settable values.
 */
using System.Security.Principal;

namespace Calretec.ExpertEstimation.Security
{
    public class LoginRequest
    {
        #region Properties
        public string Domain { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
        
        #endregion
    }
}
