/*
 * Extends the serial-write repository for Project with checks that span every aggregate belonging
 * to a project. EnsureProjectAggregatesExist maps the creators by the type named in their
 * AggregateCreator attribute, then, inside one session, calls Create for each mapped type that is
 * missing for the project. CheckProjectConsistency walks DomainConstants.AggregatesOfAProject for
 * each requested id and records one message for each missing aggregate. CheckIfProjectsAreArchived
 * reads the requested projects and returns their IsArchived flags keyed by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectConsistencyChecks;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Project;

namespace Calretec.ExpertEstimation.Domain.Repositories
{
    public class ProjectRepository : SerialWriteAccessRepository<Project>, IProjectRepository
    {
        /// <summary>
        /// The factory is invoked on each EnsureProjectAggregatesExist call, so the creator list is
        /// fetched per call rather than held.
        /// </summary>
        private readonly Func<ICreateAnAggregate[]> _aggregateCreatorsFactory;
        public ProjectRepository(
            IAggregateController aggregateController,
            Func<ICreateAnAggregate[]> aggregateCreatorsFactory,
            Func<ISession> sessionFactory)
            : base(aggregateController, sessionFactory)
        {
            _aggregateCreatorsFactory = aggregateCreatorsFactory;
        }

        public EnsureProjectAggregatesExistResponse EnsureProjectAggregatesExist(Guid projectId)
        {
            // Creators are resolved before the session opens, so a creator that lacks the
            // attribute throws before any aggregate is checked or created.
            var aggregateCreatorsByType = GetAggregateCreators();
            ExecuteSession(s =>
            {
                foreach (var kvp in aggregateCreatorsByType)
                {
                    // Only types with a registered creator are checked here; unlike
                    // CheckProjectConsistency, aggregate types that have no creator are not looked
                    // at.
                    if(s.Exists(kvp.Key, projectId) == false)
                    {
                        kvp.Value.Create(projectId);
                    }
                }
            });

            return new EnsureProjectAggregatesExistResponse();
        }

        public ProjectConsistencyCheckResultDto CheckProjectConsistency(ProjectConsistencyCheckRequestDto request)
        {
            // Each requested id gets an empty list up front, so a consistent project appears with
            // no messages. A repeated id in ProjectIds makes ToDictionary throw.
            var result = new ProjectConsistencyCheckResultDto
            {
                Results = request.ProjectIds.ToDictionary(k => k, _ => new List<string>())
            };

            ExecuteSession(s =>
            {
                request.ProjectIds.ForEach(pid =>
                {
                    foreach (var aggregateType in GetAggregateTypes())
                    {
                        if (s.Exists(aggregateType, pid) == false)
                        {
                            result.Results[pid].Add(string.Format("{0} does not exist for Project with Id: {1}", aggregateType, pid));
                        }
                    }
                });
            });

            return result;
        }

        public CheckIfProjectsAreArchivedResponse CheckIfProjectsAreArchived(CheckIfProjectsAreArchivedRequest request)
        {
            return new CheckIfProjectsAreArchivedResponse
            {
                IsArchivedByProjectId = GetManyForRead(request.ProjectIds)
                    .ToDictionaryWithCapacity(k => k.Id, v => v.IsArchived)
            };
        }

        private IEnumerable<Type> GetAggregateTypes()
        {
            return DomainConstants.AggregatesOfAProject;
        }

        private Dictionary<Type, ICreateAnAggregate> GetAggregateCreators()
        {
            var result = new Dictionary<Type, ICreateAnAggregate>();

            foreach (var creator in _aggregateCreatorsFactory())
            {
                var attribute = creator.GetType().GetCustomAttribute<Attributes.AggregateCreatorAttribute>();
                if(attribute == null)
                {
                    throw new ExpertEstimationException("No AggregateCreator attribute was found on an aggregate creator type");
                }

                // When two creators name the same aggregate type, the one the factory returns
                // first is kept and the later ones are ignored.
                if (!result.ContainsKey(attribute.AggregateType))
                {
                    result.Add(attribute.AggregateType, creator);
                }
            }

            return result;
        }
    }
}
