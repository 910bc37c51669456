using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.HelperServices.CostEstimates
{
    /// <summary>
    /// The cost estimate of a checked or finished item (or group resource) is read only when the
    /// open project's workflow properties say so, as the server rules on its updates.
    /// </summary>
    public class CostEstimateClientHelperService : ICostEstimateClientHelperService
    {
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public CostEstimateClientHelperService(ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public bool IsReadOnlyForState(CostScheduleItemState? state)
        {
            return (state == CostScheduleItemState.Check && _currentProjectInformationProvider.CheckCostEstimatesAreReadOnly)
                   || (state == CostScheduleItemState.Finished && _currentProjectInformationProvider.FinshedCostEstimatesAreReadOnly);
        }

        public bool IsReadOnlyForState(ResourceState? state)
        {
            return (state == ResourceState.Check && _currentProjectInformationProvider.CheckCostEstimatesAreReadOnly)
                   || (state == ResourceState.Finished && _currentProjectInformationProvider.FinshedCostEstimatesAreReadOnly);
        }
    }
}
