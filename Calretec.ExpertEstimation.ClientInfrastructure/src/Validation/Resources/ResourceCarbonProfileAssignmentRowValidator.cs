/*
 * Checks one resource-to-carbon-profile assignment row: its name must appear in the lookup keyed
 * by Resources, and its carbon profile in the lookup keyed by Carbon Profiles.
 */
using FluentValidation;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Validation.Resources
{
    public class ResourceCarbonProfileAssignmentRowValidator : RequiredOnlyValidator<ResourceCarbonProfileAssignmentRow>
    {
        public static readonly string Resources = "Resources";
        public static readonly string CarbonProfiles = "Carbon Profiles";

        public ResourceCarbonProfileAssignmentRowValidator()
        {
            RuleFor(x => x.Name).MustExistInLookup(Resources);
            RuleFor(x => x.CarbonProfile).MustExistInLookup(CarbonProfiles);
        }
    }
}
