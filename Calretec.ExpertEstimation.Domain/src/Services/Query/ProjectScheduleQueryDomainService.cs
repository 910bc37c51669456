/*
 * Answers read-only questions about projects by loading the project schedule. The schedule's
 * ProjectMetadata dictionary, keyed by project id, and its ProjectNames map from name to id act as
 * the index of known projects. Full project aggregates come from the project repository in bulk,
 * with doNotCache set and null entries removed. GetProjectsThatLinkToAProject builds on
 * GetAllProjects, so each call loads every project listed in the schedule.
 */
using Calretec.ExpertEstimation.Domain.Entities.ProjectScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Services.Query
{
    public class ProjectScheduleQueryDomainService
        : DomainService
        , IProjectScheduleQueryDomainService
    {
        private readonly IProjectScheduleRepository _projectScheduleRepository;
        private readonly IProjectRepository _projectRepository;

        public ProjectScheduleQueryDomainService(
            IProjectScheduleRepository projectScheduleRepository,
            IProjectRepository projectRepository)
            : base()
        {
            _projectScheduleRepository = projectScheduleRepository;
            _projectRepository = projectRepository;
        }


        /// <summary>
        /// Hands back the schedule's ProjectMetadata dictionary as read, with no filtering or
        /// projection in this method.
        /// </summary>
        public IReadOnlyDictionary<Guid, IProjectMetadata> GetProjectMetaDataById()
        {
            var projectSchedule = _projectScheduleRepository.GetForRead();

            return projectSchedule.ProjectMetadata;
        }

        /// <summary>
        /// Ids are taken from the metadata keys, so the array order follows the dictionary's
        /// enumeration order and is not sorted.
        /// </summary>
        public Guid[] GetAllProjectIds()
        {
            var projectSchedule = _projectScheduleRepository.GetForRead();

            return projectSchedule
                .ProjectMetadata
                .Keys.ToArray();
        }

        public Entities.ProjectAggregate.Project[] GetAllProjects()
        {
            var projectSchedule = _projectScheduleRepository.GetForRead();

            var allProjectIds = projectSchedule
                .ProjectMetadata
                .Keys.ToArray();

            // Missing projects are skipped rather than raising a not-found error, so the result
            // can hold fewer items than the schedule has ids. Projects not yet cached are read
            // without being cached: a project being deleted must not come back into the cache.
            return _projectRepository.GetManyForRead(
                allProjectIds, doNotCache: true).Where(p => p != null).ToArray();
        }

        /// <summary>
        /// Works like GetAllProjects but for ids the caller supplies, and drops unknown ids the
        /// same way: 3 ids with one missing project give 2 results.
        /// </summary>
        public Entities.ProjectAggregate.Project[] GetProjects(Guid[] ids)
        {
            return _projectRepository.GetManyForRead(
                ids, doNotCache: true).Where(p => p != null).ToArray();
        }

        /// <summary>
        /// Looks up in two steps, from name to id through ProjectNames and then from id to
        /// metadata. Returns null if either step fails, for example when a name still maps to an id
        /// that has no ProjectMetadata entry.
        /// </summary>
        public IProjectMetadata GetProjectWithName(string projectName)
        {
            var projectSchedule = _projectScheduleRepository.GetForRead();

            if (projectSchedule.ProjectNames.TryGetValue(projectName, out var projectId)
                && projectSchedule.ProjectMetadata.TryGetValue(projectId, out var projectMetadata))
            {
                return projectMetadata;
            }

            return null;
        }

        /// <summary>
        /// The p.Id != projectId check keeps a project that lists itself in LinkedProjects out of
        /// its own result. The work grows with the total number of projects, because all of them
        /// are loaded.
        /// </summary>
        public Guid[] GetProjectsThatLinkToAProject(Guid projectId)
        {
            var dependencies =
                GetAllProjects()
                .Where(p => p.Id != projectId && p.LinkedProjects.ContainsKey(projectId))
                .Select(p => p.Id)
                .ToArray();

            return dependencies;
        }
    }
}
