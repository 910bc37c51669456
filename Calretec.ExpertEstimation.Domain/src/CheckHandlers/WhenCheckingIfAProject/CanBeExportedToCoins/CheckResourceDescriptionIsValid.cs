/*
 * Checks resource descriptions for export and reports problems as warnings, not errors. After
 * loading resources through the base class, it runs a presence check with its own substitution
 * message and then a length check against 40 characters.
 */
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins.Concerns;
using Calretec.ExpertEstimation.Domain.Checks.Export;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.CheckHandlers.WhenCheckingIfAProject.CanBeExportedToCoins {
    [UsedImplicitly]
    public sealed class CheckResourceDescriptionIsValid : CheckResourcesBase {
        private const string Field = "Resource Description";
        private const int MaxLength = 40;

        public CheckResourceDescriptionIsValid(IResourceScheduleRepository resourceRepository)
            : base(resourceRepository) { }

        public override void Check(CanExportToCoinsCheck check) {
            if (!TryGetResources(check.ProjectId, out var resources)) {
                return;
            }

            if (!CheckPresence<IResource>.IsValid(Field, resources, candidate => candidate.Name, candidate => candidate.Name, "{0} was blank and has been substituted for the Resource Name ({1})", out var presenceError)) {
                check.Warnings.Add(presenceError);
            }

            // Length is measured on the value from FallbackValueSelector, so a resource with a
            // blank description is measured by its Name.
            if (!CheckMaxLength<IResource>.IsValid(Field, MaxLength, resources, candidate => candidate.Name, FallbackValueSelector, out var maxLengthError)) {
                check.Warnings.Add(maxLengthError);
            }
        }

        /// <summary>
        /// Returns Description unless it is null or whitespace, otherwise Name. For example, a
        /// blank description with Name "Crane hire" gives "Crane hire", which is 10 characters and
        /// within 40.
        /// </summary>
        private static string FallbackValueSelector(IResource resource) {
            return resource.Description.IsNotNullOrWhiteSpace() ? resource.Description : resource.Name;
        }
    }
}
