/*
 * Project data provider for user columns, kept apart for the schedule and for resources. Each set
 * is a read-only collection with read-only dictionaries between column id and name.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;

namespace Calretec.ExpertEstimation.Client.Providers.CostSchedule
{
    public interface IUserColumnsProvider : IProjectModelDataProvider
    {
        IReadOnlyCollection<UserColumnModel> ScheduleUserColumns { get; }
        IReadOnlyDictionary<Guid, string> ScheduleUserColumnNamesById { get; }
        /// <summary>
        /// Only schedule columns have a name-to-id lookup; resource columns offer only id-to-name.
        /// </summary>
        IReadOnlyDictionary<string, Guid> ScheduleUserColumnIdsByName { get; }

        IReadOnlyCollection<UserColumnModel> ResourceUserColumns { get; }
        IReadOnlyDictionary<Guid, string> ResourceUserColumnNamesById { get; }
    }
}
