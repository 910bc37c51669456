/*
 * Holds one named carbon factor (name, description, unit and grouping) as an entity with a fixed
 * id. Instances come from either of the two Create factories or the public constructor. Update
 * then copies changed text fields from another factor in place and reports whether anything
 * differed. Protobuf serialization goes through the surrogate type named in the attribute.
 */
using System;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate
{
    [ProtoContract(Surrogate = typeof(CarbonFactorSurrogate))]
    public sealed class CarbonFactor : Entity, ICarbonFactor
    {
        /// <summary>
        /// Parameterless path that assigns a fresh random id; all four text properties stay null
        /// until set.
        /// </summary>
        private CarbonFactor() : base(Guid.NewGuid())
        { }

        public CarbonFactor(Guid id, string name, string description, string unit, string grouping) : base(id)
        {
            Name        = name;
            Description = description;
            Unit        = unit;
            Grouping    = grouping;
        }

        public string Name { get; private set; }

        public string Description { get; private set; }

        public string Unit { get; private set; }

        public string Grouping { get; private set; }

        /// <summary>
        /// Compares each field with ordinal string equality and overwrites it only when it differs.
        /// Example: if only Unit differs, fieldsChanged ends at 1 and the method returns true. The
        /// Id is never copied. Unlike the CarbonProfile setters, no domain facts are raised.
        /// </summary>
        public bool Update(ICarbonFactor factor)
        {
            var fieldsChanged = 0;

            if (Name != factor.Name)
            {
                Name = factor.Name;

                fieldsChanged++;
            }

            if (Description != factor.Description)
            {
                Description = factor.Description;

                fieldsChanged++;
            }

            if (Unit != factor.Unit)
            {
                Unit = factor.Unit;

                fieldsChanged++;
            }

            if (Grouping != factor.Grouping)
            {
                Grouping = factor.Grouping;

                fieldsChanged++;
            }

            return fieldsChanged > 0;
        }

        /// <summary>
        /// Rejects a null model before reading any of its fields.
        /// </summary>
        public static ICarbonFactor Create(CarbonFactorReInsertModel item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item), "Item cannot be null.");

            return new CarbonFactor(item.Id, item.Name, item.Description, item.Unit, item.Grouping);
        }
        public static CarbonFactor Create(ICarbonFactor dto) => new CarbonFactor(dto.Id, dto.Name, dto.Description, dto.Unit, dto.Grouping);
    }
}
