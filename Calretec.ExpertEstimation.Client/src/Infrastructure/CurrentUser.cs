/*
 * Keeps one user token per server in the user settings, keyed by the connected server's token id.
 * The getter looks up the entry for that id and returns its user token, or Guid.Empty when no list
 * or no matching entry is stored. SetUserId rewrites the whole list and stores it back. Both read
 * the server token id at each call, so a change of server changes which token is seen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.WebServiceClient;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// The user as the connected server knows them: the user token that server issued, kept in the
    /// user's settings per server (UserTokensByServerTokenId); Guid.Empty until the server has
    /// issued one.
    /// </summary>
    public class CurrentUser : ICurrentUser
    {
        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly IConnectedServerDetails _connectedServerDetails;

        public CurrentUser(IUserSettingsProvider userSettingsProvider, IConnectedServerDetails connectedServerDetails)
        {
            _userSettingsProvider = userSettingsProvider;
            _connectedServerDetails = connectedServerDetails;
        }

        public Guid UserId
        {
            get
            {
                var serverTokenId = _connectedServerDetails.ServerTokenId;
                var tokens = _userSettingsProvider.GetSetting(settings => settings.UserTokensByServerTokenId);
                // If several entries match, the first one in the stored list wins.
                return tokens?.FirstOrDefault(token => token.ServerTokenId == serverTokenId)?.UserTokenId ?? Guid.Empty;
            }
        }

        public void SetUserId(Guid userId)
        {
            var serverTokenId = _connectedServerDetails.ServerTokenId;
            // A missing list starts empty. Dropping this server's old entries before adding the
            // new one keeps one entry per server: setting a second id for server A replaces its
            // first.
            var tokens = (_userSettingsProvider.GetSetting(settings => settings.UserTokensByServerTokenId) ?? new List<UserTokensModel>())
                .Where(token => token.ServerTokenId != serverTokenId).ToList();
            tokens.Add(new UserTokensModel { ServerTokenId = serverTokenId, UserTokenId = userId });
            _userSettingsProvider.StoreSetting(settings => settings.UserTokensByServerTokenId, tokens);
        }
    }
}
