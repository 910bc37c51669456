/*
 * Carries ranges and referenced defines through protobuf serialization. RangeSurrogate<T> holds
 * the start and end of a comparable type and converts implicitly to and from Range<T>.
 * ReferenceDefineSurrogate copies the scope, name, description, reference and value of a
 * ReferencedDefine into a five-field contract and back. The implicit operators let each domain
 * object and its surrogate stand in for one another.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Serialization.Surrogates
{
    [ProtoContract]
    public class RangeSurrogate<T> where T : IComparable<T>
    {
        [ProtoMember(1)]
        public T Start { get; }

        [ProtoMember(2)]
        public T End { get; }

        /// <summary>
        /// The parameterless constructor leaves Start and End at default(T), for example 0 and 0
        /// for int.
        /// </summary>
        public RangeSurrogate()
        { }

        public RangeSurrogate(T start, T end)
        {
            Start = start;
            End = end;
        }

        public static implicit operator RangeSurrogate<T>(Range<T> value)
        {
            return new RangeSurrogate<T>(value.Start, value.End);
        }

        /// <summary>
        /// Builds a new Range&lt;T&gt; from the stored bounds, so a range of 2 to 5 comes back as 2
        /// to 5.
        /// </summary>
        public static implicit operator Range<T>(RangeSurrogate<T> value)
        {
            return new Range<T>(value.Start, value.End);
        }
    }

    [ProtoContract]
    public class ReferenceDefineSurrogate
    {
        [ProtoMember(1)]
        public DefinedValueType Scope { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string Description { get; set; }

        [ProtoMember(4)]
        public string Reference { get; set; }

        [ProtoMember(5)]
        public decimal Value { get; set; }

        /// <summary>
        /// Null maps to null, so an absent define stays absent after a round trip; otherwise all
        /// five members are copied by name.
        /// </summary>
        public static implicit operator ReferenceDefineSurrogate(ReferencedDefine value)
        {
            return value == null ? null : new ReferenceDefineSurrogate
            {
                Value = value.Value,
                Name = value.Name,
                Description = value.Description,
                Reference = value.Reference,
                Scope = value.Scope,
            };
        }

        public static implicit operator ReferencedDefine(ReferenceDefineSurrogate value)
        {
            return value == null ? null : new ReferencedDefine()
            {
                Value = value.Value,
                Name = value.Name,
                Description = value.Description,
                Reference = value.Reference,
                Scope = value.Scope,
            };
        }
    }
}
