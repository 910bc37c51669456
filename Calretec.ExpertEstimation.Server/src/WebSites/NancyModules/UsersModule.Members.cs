using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class UsersModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
