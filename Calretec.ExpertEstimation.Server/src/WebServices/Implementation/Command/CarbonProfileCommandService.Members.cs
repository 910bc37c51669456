/*
 * Gives CarbonProfileCommandService readonly fields for its carbon-profile creation, deletion and
 * update domain services. Being readonly, they can only be assigned in a constructor.
 */
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Deletion;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class CarbonProfileCommandService
    {
        private readonly ICarbonProfileCreationDomainService _carbonProfileCreationDomainService;
        private readonly ICarbonProfileDeletionDomainService _carbonProfileDeletionDomainService;
        private readonly ICarbonProfileUpdateDomainService _carbonProfileUpdateDomainService;
    }
}
