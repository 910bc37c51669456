/*
 * Scoped request carrying a lock scope id and a settable calculation sheet view model, which is
 * null until assigned.
 */
using System;
using Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.Metrics
{
    public class CalculationSheetClientRequest : ScopedClientRequestBase
    {
        public CalculationSheetClientRequest(Guid lockScope) : base(lockScope)
        {
        }

        public CalculationSheetViewModel Sheet { get; set; }
    }
}
