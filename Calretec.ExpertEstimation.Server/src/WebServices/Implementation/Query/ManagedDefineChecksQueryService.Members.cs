/*
 * Gives ManagedDefineChecksQueryService a readonly field for the domain service that checks
 * managed define values, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services.Check.ExcelLinkValues;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class ManagedDefineChecksQueryService
    {
        private readonly IManagedDefineValuesCheckerDomainService _managedDefineValuesCheckerDomainService;
    }
}
