/*
 * Exposes a sheet's lines through a get-only List, whose contents callers can still change in
 * place.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels.Metrics
{
    public interface IMetricCalculationSheetViewModel
    {
        List<IMetricCalculationSheetLineViewModel> Lines { get; }
    }
}
