/*
 * Declares BackupAgent as started with the application and as a handler of
 * ProjectModifiedDateChanged facts, and holds its connected client manager.
 */
using Calretec.ExpertEstimation.Domain;
using Calretec.ExpertEstimation.Domain.Massaging;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Server.Infrastructure
{
    partial class BackupAgent : IStartWhenAppStarts, IHandle<Domain.Facts.Project.ProjectModifiedDateChanged>
    {
        private readonly IConnectedClientManager _connectedClientManager;
    }
}
