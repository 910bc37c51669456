/*
 * Gives CarbonProfileQueryService a readonly field for the carbon-profile query domain service,
 * which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class CarbonProfileQueryService
    {
        private readonly ICarbonProfileQueryDomainService _queryDomainService;
    }
}
