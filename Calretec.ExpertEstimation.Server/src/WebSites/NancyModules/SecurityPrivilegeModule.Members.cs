using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class SecurityPrivilegeModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
