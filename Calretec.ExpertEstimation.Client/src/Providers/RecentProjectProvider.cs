using System;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers
{
    /// <summary>
    /// The projects the user opened recently (newest first, each with its server), kept in the
    /// user's settings so the File menu can offer them again after a restart.
    /// </summary>
    public class RecentProjectProvider : IRecentProjectProvider
    {
        /// <summary>
        /// How many projects the list keeps; the oldest drop off.
        /// </summary>
        public const int MaximumRecentProjects = 20;

        private readonly IUserSettingsProvider _userSettingsProvider;
        private readonly object _lock = new object();

        public RecentProjectProvider(IUserSettingsProvider userSettingsProvider)
        {
            _userSettingsProvider = userSettingsProvider;
            var stored = _userSettingsProvider.GetSetting(settings => settings.RecentProjects) ?? new RecentProject[0];
            Projects.AddRange(stored.OrderByDescending(project => project.LastOpened));
        }

        public BindableCollection<RecentProject> Projects { get; } = new BindableCollection<RecentProject>();

        /// <summary>
        /// Puts the project at the top of the list (an earlier entry of it is replaced).
        /// </summary>
        public void AddRecentProject(Guid projectId, string projectName, Uri serverUri)
        {
            lock (_lock)
            {
                var existing = Projects.Where(project => project.ProjectId == projectId).ToArray();
                Projects.RemoveRange(existing);
                Projects.Insert(0, new RecentProject
                {
                    ProjectId = projectId,
                    ProjectName = projectName,
                    ServerUri = serverUri,
                    LastOpened = DateTime.Now
                });

                while (Projects.Count > MaximumRecentProjects)
                {
                    Projects.RemoveAt(Projects.Count - 1);
                }

                Store();
            }
        }

        public void RemoveRecentProject(Guid projectId)
        {
            lock (_lock)
            {
                Projects.RemoveRange(Projects.Where(project => project.ProjectId == projectId).ToArray());
                Store();
            }
        }

        private void Store()
        {
            _userSettingsProvider.StoreSetting(settings => settings.RecentProjects, Projects.ToArray());
        }
    }
}
