/*
 * Scoped request carrying a settable bindable collection of resource calculation sheet line view
 * models. Its namespace keeps it apart from the calendar LinesClientRequest of the same name.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationSheets;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.ResourceCalculationSheets
{
    public class LinesClientRequest : ScopedClientRequestBase
    {
        public LinesClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public BindableCollectionEx<LineViewModel> Items { get; set; }
    }
}
