/*
 * Scoped request whose lock scope id goes to the base class. Its array of global define view
 * models has a public setter and stays null until something assigns it.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.GlobalDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.GlobalDefines
{
    public class GetGlobalDefinesViewModelsClientRequest : ScopedClientRequestBase
    {
        public GetGlobalDefinesViewModelsClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public GlobalDefineViewModel[] GlobalDefineViewModels { get; set; }
    }
}
