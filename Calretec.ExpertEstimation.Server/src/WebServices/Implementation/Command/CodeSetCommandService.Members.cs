/*
 * Gives CodeSetCommandService a readonly field for the code-set paste domain service, which only a
 * constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services.Paste;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class CodeSetCommandService
    {
        private readonly ICodeSetPasteDomainService _codeSetPasteDomainService;
    }
}
