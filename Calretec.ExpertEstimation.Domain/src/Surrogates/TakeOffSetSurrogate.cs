/*
 * Carries a take-off set to and from a protobuf surrogate: its name, description and reference
 * name, its take-off lines, define list and attribute list. Each nested part is handed to that
 * part's own surrogate conversions, and only the take-off gets a fallback when it is missing.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffAttributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate.TakeOffDefines;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class TakeOffSetSurrogate
    {
        [ProtoMember(1)]
        public Guid Id { get; }

        [ProtoMember(2)]
        public string Name { get; }

        [ProtoMember(3)]
        public string Description { get; }

        [ProtoMember(4)]
        public string ReferenceName { get; }

        [ProtoMember(5)]
        public TakeOffSurrogate TakeOff { get; }

        [ProtoMember(6)]
        public TakeOffDefineListSurrogate TakeOffDefineList { get; }

        [ProtoMember(7)]
        public TakeOffAttributeListSurrogate TakeOffAttributeList { get; }

        /// <summary>
        /// Nothing is initialised, so nested surrogates missing from the stream stay null.
        /// </summary>
        public TakeOffSetSurrogate()
        {
        }

        public TakeOffSetSurrogate(Guid id, string name, string description, string referenceName, TakeOffSurrogate takeOff,
            TakeOffDefineListSurrogate takeOffDefineList, TakeOffAttributeListSurrogate takeOffAttributeList)
        {
            Id = id;
            Name = name;
            Description = description;
            ReferenceName = referenceName;
            TakeOff = takeOff;
            TakeOffDefineList = takeOffDefineList;
            TakeOffAttributeList = takeOffAttributeList;
        }

        public static implicit operator TakeOffSetSurrogate(TakeOffSet value)
        {
            // Each nested part is cast to its concrete domain class first so that class's
            // conversion to its surrogate applies; a part of another type makes the cast throw.
            return value == null ? null : new TakeOffSetSurrogate(
                value.Id,
                value.Name,
                value.Description,
                value.ReferenceName,
                (TakeOff)value.TakeOff,
                (TakeOffDefineList)value.TakeOffDefineList,
                (TakeOffAttributeList)value.TakeOffAttributeList);
        }

        /// <summary>
        /// The constructor gives the set a new id, so the stored one is put back afterwards.
        /// </summary>
        public static implicit operator TakeOffSet(TakeOffSetSurrogate value)
        {
            // A missing take-off converts to null and is replaced by an empty TakeOff. The define
            // and attribute lists are converted implicitly as they stand, with no such fallback.
            return value == null ? null : new TakeOffSet(
                    value.Name,
                    value.Description,
                    value.ReferenceName,
                    (TakeOff)value.TakeOff ?? new TakeOff(),
                    value.TakeOffDefineList,
                    value.TakeOffAttributeList)
                { Id = value.Id };
        }
    }
}
