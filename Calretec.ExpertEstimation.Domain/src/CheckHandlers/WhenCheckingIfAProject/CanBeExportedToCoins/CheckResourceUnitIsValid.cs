/*
 * Checks each resource's unit for export. A blank unit adds a warning, and so does a unit longer
 * than three characters. Resources come from the base class, and when there are none, nothing is
 * reported.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins {
    [UsedImplicitly]
    public sealed class CheckResourceUnitIsValid : CheckResourcesBase {
        private const string Field = "Resource Unit";
        private const int MaxLength = 3;

        public CheckResourceUnitIsValid(IResourceScheduleRepository resourceRepository)
            : base(resourceRepository) {
        }

        public override void Check(CanExportToCoinsCheck check) {
            if (!TryGetResources(check.ProjectId, out var resources)) {
                return;
            }

            if (!CheckPresence<IResource>.IsValid(Field, resources, resource => resource.Name, resource => resource.Unit, out var presenceError)) {
                check.Warnings.Add(presenceError);
            }

            // Values are trimmed before they are measured, so "m2 " counts as 2 characters and
            // passes, while "each" (4 characters) fails. A blank unit is warned about once, by the
            // presence check, and not again here.
            if (!CheckMaxLength<IResource>.IsValid(Field, MaxLength, resources, resource => resource.Name, resource => resource.Unit, out var maxLengthError)) {
                check.Warnings.Add(maxLengthError);
            }
        }
    }
}
