/*
 * Converts a carbon profile to a protobuf-serialisable snapshot of its descriptive text fields
 * plus an array of factor value surrogates. Create reads an ICarbonProfile and keeps only the
 * factor values whose Value is set. CreateInstance rebuilds a CarbonProfile, converting each
 * stored value back. The implicit operators delegate to these two methods and map null to null. A
 * round trip therefore keeps every field but drops factor values that had no Value.
 */
using System.Linq;
using System;
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CarbonProfileSurrogate : ICarbonProfileBase
    {
        [ProtoMember(1)]
        public Guid Id { get; }
        [ProtoMember(2)]
        public string Name { get; }
        [ProtoMember(3)]
        public string Description { get; }
        [ProtoMember(4)]
        public string Category { get; }
        [ProtoMember(5)]
        public string Notes { get; }
        [ProtoMember(6)]
        public string Unit { get; }
        /// <summary>
        /// The empty-array initializer stays in place when the private constructor is used. This
        /// lets CreateInstance enumerate FactorValues even when none were set.
        /// </summary>
        [ProtoMember(7)]
        public CarbonProfileFactorValueSurrogate[] FactorValues { get; }
            = Array.Empty<CarbonProfileFactorValueSurrogate>();

        private CarbonProfileSurrogate()
        {
        }
        public CarbonProfileSurrogate(Guid id, string name, string description,
            string unit,string category,string notes,
            CarbonProfileFactorValueSurrogate[] factorValues)
        {
            Id = id;
            Name = name;
            Description = description;
            Category = category;
            Notes = notes;
            Unit = unit;
            FactorValues = factorValues;
        }

        public static CarbonProfileSurrogate Create(ICarbonProfile value)
        {
            if (value is null)
            {
                return null;
            }

            // Only the values of the keyed FactorValues collection are taken. For example, a
            // profile with factors A=2.5, B=null and C=0 yields a two-element array for A and C,
            // because zero is not null.
            var carbonProfileFactorValues = value.FactorValues.Values
                .Where(item => item.Value != null)
                .Select(CarbonProfileFactorValueSurrogate.Create).ToArray();

            // Unit comes before category in the constructor's parameter list, so the arguments are
            // passed in that order.
            return new CarbonProfileSurrogate(value.Id,value.Name,
                value.Description, value.Unit,
                value.Category, value.Notes, carbonProfileFactorValues);
        }

        public ICarbonProfile CreateInstance()
        {
            var carbonProfileFactorValues = this.FactorValues.Select(item => item.CreateInstance())
                .ToArray();
            
            return new CarbonProfile
            (
                id : Id,
                name: Name,
                description: Description,
                unit: Unit,
                category: Category,
                notes: Notes,
                factorValues : carbonProfileFactorValues
            );
        }
        
        public static implicit operator CarbonProfileSurrogate(CarbonProfile value)
        {
            if(value is null)
            {
                return null;
            }
            
            return CarbonProfileSurrogate.Create(value);
        }

        public static implicit operator CarbonProfile(CarbonProfileSurrogate value)
        {
            if(value is null)
            {
                return null;
            }

            // The cast succeeds because CreateInstance always constructs a CarbonProfile.
            return (CarbonProfile)value.CreateInstance();
        }
    }
} // namespace
