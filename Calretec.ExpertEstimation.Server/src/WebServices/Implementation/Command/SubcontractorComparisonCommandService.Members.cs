/*
 * Gives SubcontractorComparisonCommandService a readonly field for the subcontractor cloning
 * service, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class SubcontractorComparisonCommandService
    {
        private readonly ISubcontractorCloningService _cloningService;
    }
}
