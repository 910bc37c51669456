/*
 * Converts a project's collection of take-off sets, with its version, to and from a protobuf
 * surrogate, converting each set through TakeOffSetSurrogate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffSetsSurrogate
    {
        [ProtoMember(1)]
        public Guid ProjectId { get; }

        [ProtoMember(2)]
        public List<TakeOffSetSurrogate> Items { get; }

        [ProtoMember(3)]
        public int Version { get; }

        /// <summary>
        /// The empty list means a stream with no sets reads back as empty, not null.
        /// </summary>
        public TakeOffSetsSurrogate()
        {
            Items = new List<TakeOffSetSurrogate>();
        }

        public TakeOffSetsSurrogate(Guid projectId, List<TakeOffSetSurrogate> items, int version)
        {
            ProjectId = projectId;
            Items = items;
            Version = version;
        }

        public static implicit operator TakeOffSetsSurrogate(TakeOffSets value)
        {
            // Each set is cast to the concrete TakeOffSet before its surrogate conversion; an item
            // of any other type throws.
            return value == null ? null : new TakeOffSetsSurrogate(
                value.Id,
                value.Items.Select(i => (TakeOffSetSurrogate)(TakeOffSet)i).ToList(),
                value.Version);
        }

        public static implicit operator TakeOffSets(TakeOffSetsSurrogate value)
        {
            // A null list becomes empty, and Version is applied in the initializer after the
            // constructor runs.
            return value == null ? null : new TakeOffSets(
                    value.ProjectId,
                    (value.Items ?? new List<TakeOffSetSurrogate>()).Select(i => (TakeOffSet)i).ToList())
                { Version = value.Version };
        }
    }
}
