/*
 * Holds the unit of work that the backup options module works through.
 */
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.WebSites.NancyModules
{
    partial class BackupOptionsModule
    {
        private readonly IUnitOfWork _unitOfWork;
    }
}
