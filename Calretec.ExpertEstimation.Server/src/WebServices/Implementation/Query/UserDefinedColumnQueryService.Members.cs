/*
 * Gives UserDefinedColumnQueryService a readonly field for the user-defined column query domain
 * service, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class UserDefinedColumnQueryService
    {
        private readonly IUserDefinedColumnQueryDomainService _userDefinedColumnDomainService;
    }
}
