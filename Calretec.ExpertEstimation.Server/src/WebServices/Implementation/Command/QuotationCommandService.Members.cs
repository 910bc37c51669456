/*
 * Gives QuotationCommandService a readonly field for the quotation cloning domain service, which
 * only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class QuotationCommandService
    {
        private readonly IQuotationCloningDomainService _cloningService;
    }
}
