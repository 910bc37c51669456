/*
 * Carries a carbon factor's id, name, description, unit and grouping through protobuf
 * serialisation. The surrogate itself implements ICarbonFactor, so Create accepts any
 * implementation and copies its five values. CreateInstance rebuilds a concrete CarbonFactor from
 * those values. The implicit operators wrap these two methods so that a CarbonFactor and its
 * surrogate convert into each other, with null mapping to null in both directions.
 */
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CarbonFactorSurrogate : ICarbonFactor
    {
        /// <summary>
        /// Leaves every property at its default value. Values can only arrive afterwards through
        /// the private setters.
        /// </summary>
        private CarbonFactorSurrogate()
        {
        }

        public CarbonFactorSurrogate(Guid id, string name, string description, string unit, string grouping)
        {
            Id = id;
            Name = name;
            Description = description;
            Unit = unit;
            Grouping = grouping;
        }

        [ProtoMember(1)]
        public Guid Id { get; private set; }
        [ProtoMember(2)]
        public string Name { get; private set; }
        [ProtoMember(3)]
        public string Description { get; private set; }
        [ProtoMember(4)]
        public string Unit { get; private set; }

        [ProtoMember(5)]
        public string Grouping { get; private set; }

        /// <summary>
        /// Returns null for null input, so mapping a collection with Select(Create), as
        /// CarbonProfilesSurrogate does, yields null entries instead of throwing.
        /// </summary>
        public static CarbonFactorSurrogate Create(ICarbonFactor value)
        {
           if(value is null)
           {
               return null;
           }

           return new CarbonFactorSurrogate(
                id: value.Id,
                name: value.Name,
                description: value.Description,
                unit: value.Unit,
                grouping: value.Grouping);
        }

        public ICarbonFactor CreateInstance()
        {
            return new CarbonFactor
            (
                id: Id,
                name: Name,
                description: Description,
                unit: Unit,
                grouping: Grouping
            );
        }

        public static implicit operator CarbonFactorSurrogate(CarbonFactor value)
        {
            if(value is null)
            {
                return null;
            }
            
            return CarbonFactorSurrogate.Create(value);
        }

        public static implicit operator CarbonFactor(CarbonFactorSurrogate value)
        {
            if(value is null)
            {
                return null;
            }

            // The cast succeeds because CreateInstance always constructs a CarbonFactor.
            return (CarbonFactor)value.CreateInstance();
        }

    }
} // namespace
