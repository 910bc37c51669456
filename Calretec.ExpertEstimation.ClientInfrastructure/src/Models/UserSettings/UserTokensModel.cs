using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    /// <summary>
    /// Component design - a pair of the ServerTokenId and the UserTokenId
    /// </summary>
    public class UserTokensModel
    {
        /// <summary>
        /// Several entries may share a server, so each pair keeps one user token for one server
        /// token.
        /// </summary>
        public Guid ServerTokenId { get; set; }

        public Guid UserTokenId { get; set; }
    }
}
