/*
 * Decides which projects to archive from their last-access metadata, a cut-off date and a set of
 * project ids that must be kept. GetResults first marks stale, unarchived projects and collects
 * keep ids from every other project that has an access date. It then removes every keep id from
 * the marked set and logs what remains. The two sets are shared by these steps, so the call order
 * inside GetResults matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.ProjectArchive
{
    public class ProjectArchivalContext
    {
		#region fields

		private readonly Dictionary<Guid, Entities.ProjectAggregate.Project> _projectsById;
		/// <summary>
		/// Starts as the ignore set. It grows with the ids of projects that were not marked and of
		/// their linked projects.
		/// </summary>
		private readonly HashSet<Guid> _projectsToMaintain;
        private readonly HashSet<Guid> _projectsToArchive;

		#endregion

		#region constructors

		public ProjectArchivalContext(Entities.ProjectAggregate.Project[] projects, IReadOnlyDictionary<Guid, IProjectMetadata> projectMetas, ISet<Guid> projectsToIgnore, DateTime archiveCutOffDate)
		{
            ProjectMetadataById = projectMetas ?? new Dictionary<Guid, IProjectMetadata>();
            // Indexed by id only for the name lookup in LogResult.
            _projectsById = projects?.ToDictionaryWithCapacity(k => k.Id) ?? new();
			Projects = projects ?? Array.Empty<Entities.ProjectAggregate.Project>();
			ArchiveCutOffDate = archiveCutOffDate;
			_projectsToArchive = new HashSet<Guid>();
            _projectsToMaintain = projectsToIgnore.ToHashSet();
		}

		#endregion

		#region properties

		public Entities.ProjectAggregate.Project[] Projects { get; }

		public DateTime ArchiveCutOffDate { get; }

		public IReadOnlyDictionary<Guid, IProjectMetadata> ProjectMetadataById { get; }

		#endregion

		#region public methods

		/// <summary>
		/// Returns the live archive set rather than a copy.
		/// </summary>
		public ISet<Guid> GetResults()
        {
            ProcessProjects();
            ReconcileProjectsToBeArchived();
            LogResult();

			return _projectsToArchive;
		}

        #endregion

        #region private methods


        private void UpdateProjectsToArchive(Guid id)
        {
            _projectsToArchive.Add(id);
        }

        private void UpdateProjectsToMaintain(IEnumerable<Guid> newProjectsToMaintain)
        {
            _projectsToMaintain.AddRange(newProjectsToMaintain);
        }

        private void LogResult()
        {
            foreach (var projectId in _projectsToArchive)
            {
                Log.Debug("[PAS] Marking " + _projectsById[projectId].Name + " to archive.");
            }
        }

        private void ProcessProjects()
        {
            foreach (var project in Projects)
            {

                if (ProjectMetadataById.TryGetValue(project.Id, out var projectMeta))
                {
                    // Projects with no access date are neither marked nor kept, like projects with
                    // no metadata entry at all. Their linked projects therefore gain no protection
                    // from them.
                    if (projectMeta.DateLastAccessed == null)
                        continue;

                    // The cut-off is truncated to midnight. With a cut-off at midday on day D, a
                    // project last accessed exactly at the start of day D is marked, and one
                    // accessed at 09:00 on day D is not. Archived projects always fall to the else
                    // branch.
                    if (project.IsArchived == false && projectMeta.DateLastAccessed.Value <= ArchiveCutOffDate.Date)
                    {
                        UpdateProjectsToArchive(project.Id);
                    }
                    else
                    {
                        //Update linked projects that should be maintained
                        UpdateProjectsToMaintain(project.LinkedProjects.Keys.Concat(new[] { project.Id }));
                    }
                }
            }
        }

        /// <summary>
        /// Must run after ProcessProjects. A stale project is dropped from the archive set when any
        /// already-archived or recently accessed project lists it as linked, even if it was marked
        /// earlier in the loop.
        /// </summary>
        private void ReconcileProjectsToBeArchived()
        {
            _projectsToArchive.RemoveRange(_projectsToMaintain);
        }

        #endregion
    }
}
