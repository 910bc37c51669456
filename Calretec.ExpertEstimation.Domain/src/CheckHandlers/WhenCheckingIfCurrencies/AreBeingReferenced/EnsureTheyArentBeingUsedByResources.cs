/*
 * Adds one failure for each requested currency code that is assigned to any resource in the
 * project's resource schedule, looking at every resource the schedule returns as IBaseResource.
 */
using System.Linq;

using Calretec.ExpertEstimation.Domain.Checks.Currencies;
using Calretec.ExpertEstimation.Domain.FactHandlers;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfCurrencies.AreBeingReferenced
{
    public class EnsureTheyArentBeingUsedByResources : CheckHandlerBase, ICarryOutChecks<AreBeingReferencedCheck>
    {
        private readonly IResourceScheduleRepository _resourceScheduleRepository;

        public EnsureTheyArentBeingUsedByResources(
            IResourceScheduleRepository resourceScheduleRepository)
        {
            _resourceScheduleRepository = resourceScheduleRepository;
        }

        public void Check(AreBeingReferencedCheck check)
        {
            // The sequence is lazy; Intersect enumerates it once into its own set, so the resource
            // list is not re-read per requested code.
            var resourceCurrencyCodes = _resourceScheduleRepository.GetForRead(check.ProjectId, false).GetResourcesOfType<IBaseResource>().Select(r => r.CurrencyCode);
            // Each requested code yields at most one failure, however many resources use it.
            foreach (var currencyCode in check.CurrencyCodes.Intersect(resourceCurrencyCodes))
            {
                check.Failures.Add("Cannot delete currency code " + currencyCode + " as it is assigned to a Resource.");
            }
        }
    }
}
