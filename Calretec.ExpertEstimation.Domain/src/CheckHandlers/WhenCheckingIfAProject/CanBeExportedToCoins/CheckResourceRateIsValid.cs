/*
 * Requires a calculated rate for each resource before export. It loads resources through the base
 * class and the project's calculation results from a second repository. The presence check then
 * uses a selector that finds each resource's result by id and turns its rate into text, and every
 * resource without a rate is listed in one error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins {
    [UsedImplicitly]
    public sealed class CheckResourceRateIsValid : CheckResourcesBase {
        private const string Field = "Resource Rate";

        private readonly IResourceScheduleCalculationResultsRepository _resourceResultsRepository;

        public CheckResourceRateIsValid(
            IResourceScheduleRepository resourceRepository,
            IResourceScheduleCalculationResultsRepository resourceResultsRepository
        ) : base(resourceRepository) {
            _resourceResultsRepository = resourceResultsRepository;
        }

        public override void Check(CanExportToCoinsCheck check) {
            // If either repository returns nothing, the check ends without adding an error.
            if (!TryGetResources(check.ProjectId, out var resources) || !TryGetResults(check.ProjectId, out var results)) {
                return;
            }

            if (!CheckPresence<IResource>.IsValid(Field, resources, resource => resource.Name, resource => Rate(results, resource), out var presenceError)) {
                check.Errors.Add(presenceError);
            }
        }

        /// <summary>
        /// Each call scans all results for the one whose Id equals the resource's Id, and
        /// SingleOrDefault throws if two results share that Id. A match is cast to the summary
        /// type. No match returns null, which the presence check treats as blank. The rate is
        /// formatted with the invariant culture, so the text does not depend on the current
        /// culture.
        /// </summary>
        private static string Rate(IEnumerable<IResourceCalculationResult> results, IResource resource) {
            var summary = (IResourceCalculationResultSummary)results.SingleOrDefault(result => result.Id == resource.Id);

            return summary?.CalculatedRate.ToString(CultureInfo.InvariantCulture);
        }

        private bool TryGetResults(Guid projectId, out IEnumerable<IResourceCalculationResult> results) {
            results = _resourceResultsRepository.GetForRead(projectId, true)?.ItemsById.Values;

            return results != null;
        }
    }
}
