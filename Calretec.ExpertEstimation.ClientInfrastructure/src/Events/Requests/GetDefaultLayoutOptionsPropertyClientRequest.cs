/*
 * Scoped request answered with an expression that selects a TLayout value from UserSettingsModel,
 * rather than with the value itself.
 */
using System;
using System.Linq.Expressions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class GetDefaultLayoutOptionsPropertyClientRequest<TLayout> : ScopedClientRequestBase
    {
        public GetDefaultLayoutOptionsPropertyClientRequest(Guid scopeId) : base(scopeId)
        {
        }

        public Expression<Func<UserSettingsModel, TLayout>> DefaultOptionsProperty { get; set; }
    }
}
