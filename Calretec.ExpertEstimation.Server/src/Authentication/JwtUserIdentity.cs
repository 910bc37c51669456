/*
 * Nancy IUserIdentity that carries only a username; its claims list starts empty and can be
 * replaced through the setter.
 */
using System.Collections.Generic;
using Nancy;
using Nancy.Security;

namespace Calretec.ExpertEstimation.Server.Authentication
{
    public class JwtUserIdentity : IUserIdentity
    {
        public string UserName { get; }

        public IEnumerable<string> Claims { get; set; }

        public JwtUserIdentity(string userName)
        {
            UserName = userName;
            Claims = new List<string>();
        }
    }
}
