using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class GroupsModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
