/*
 * Carries a project's schedule and resource user-column lists through protobuf-net serialization.
 * Implicit operators convert to and from the entity, mapping every list element through
 * UserColumnSurrogate's own conversion. Null converts to null in both directions.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class ProjectUserColumnsSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public List<UserColumnSurrogate> ScheduleUserColumns { get; }

        [ProtoMember(3)]
        public List<UserColumnSurrogate> ResourceUserColumns { get; }


        /// <summary>
        /// Starts both lists empty, so an instance built without arguments has no null lists.
        /// </summary>
        public ProjectUserColumnsSurrogate()
        {
            ScheduleUserColumns = new List<UserColumnSurrogate>();
            ResourceUserColumns = new List<UserColumnSurrogate>();
        }
        public ProjectUserColumnsSurrogate(Guid id, List<UserColumnSurrogate> scheduleUserColumns, List<UserColumnSurrogate> resourceUserColumns)
        {
            Id = id;
            ScheduleUserColumns = scheduleUserColumns;
            ResourceUserColumns = resourceUserColumns;
        }

        /// <summary>
        /// Select followed by ToList builds new lists, so the surrogate does not share list
        /// instances with the entity. Both entity lists must be non-null: only the outer value is
        /// checked, and Select throws on a null source.
        /// </summary>
        public static implicit operator ProjectUserColumnsSurrogate(Entities.ProjectAggregate.ProjectUserColumns value)
        {
            if (value is null)
                return null;

            return new ProjectUserColumnsSurrogate(
                value.Id,
                value.ScheduleUserColumns.Select(i => (UserColumnSurrogate)i).ToList(),
                value.ResourceUserColumns.Select(i => (UserColumnSurrogate)i).ToList());
        }

        /// <summary>
        /// The same non-null requirement holds for both surrogate lists.
        /// </summary>
        public static implicit operator Entities.ProjectAggregate.ProjectUserColumns(ProjectUserColumnsSurrogate value)
        {
            if (value is null)
                return null;

            // Id is not a constructor argument, so the object initializer restores it after the
            // lists are converted.
            return new Entities.ProjectAggregate.ProjectUserColumns(
                value.ScheduleUserColumns.Select(i => (Entities.ProjectAggregate.UserColumn)i).ToList(),
                value.ResourceUserColumns.Select(i => (Entities.ProjectAggregate.UserColumn)i).ToList())
            { Id = value.Id};
        }
    }
}
