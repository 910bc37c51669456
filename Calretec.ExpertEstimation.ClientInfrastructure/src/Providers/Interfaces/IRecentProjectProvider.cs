/*
 * Keeps recent projects in a Caliburn.Micro BindableCollection, adding by project id, name and
 * server Uri and removing by id.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces
{
    public interface IRecentProjectProvider
    {
        BindableCollection<RecentProject> Projects { get; }

        void AddRecentProject(Guid projectId, string projectName, Uri serverUri);

        void RemoveRecentProject(Guid projectId);
    }
}
