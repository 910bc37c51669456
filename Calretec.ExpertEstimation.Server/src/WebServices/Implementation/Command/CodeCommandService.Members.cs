/*
 * Gives CodeCommandService one readonly field, for the matrix template code allocation update
 * domain service, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class CodeCommandService
    {
        private readonly IMatrixTemplateCodeAllocationUpdateDomainService _matrixTemplateCodeAllocationDomainService;
    }
}
