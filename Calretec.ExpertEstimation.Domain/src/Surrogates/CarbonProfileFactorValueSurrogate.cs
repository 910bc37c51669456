/*
 * Serialises one factor value of a carbon profile as a pair: the carbon factor id and a nullable
 * decimal. Create copies the pair out of any ICarbonProfileFactorValue, and CreateInstance builds
 * a CarbonProfileFactorValue from it. The implicit operators route through these two methods and
 * return null for null.
 */
using ProtoBuf;
using Calretec.ExpertEstimation.Interfaces;
using System;
using Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate;

namespace Calretec.ExpertEstimation.Domain.Surrogates
{
    [ProtoContract]
    public class CarbonProfileFactorValueSurrogate : ICarbonProfileFactorValue
    {
        private CarbonProfileFactorValueSurrogate()
        {
        }

        /// <summary>
        /// The id parameter is the carbon factor's id, not an id of the value itself.
        /// </summary>
        public CarbonProfileFactorValueSurrogate(Guid id, decimal? value)
        {
            CarbonFactorId = id;
            Value = value;
        }


        [ProtoMember(1)]
        public Guid CarbonFactorId { get; private set; }
        /// <summary>
        /// A null Value is carried as is here. CarbonProfileSurrogate.Create is where entries
        /// without a Value are filtered out.
        /// </summary>
        [ProtoMember(2)]
        public decimal? Value { get; private set; }

        public static CarbonProfileFactorValueSurrogate Create(ICarbonProfileFactorValue value)
        {
            if (value is null)
            {
                return null;
            }

            return new CarbonProfileFactorValueSurrogate(value.CarbonFactorId, value.Value);
        }

        public ICarbonProfileFactorValue CreateInstance()
        {
            return new CarbonProfileFactorValue
            (
                carbonFactorId: CarbonFactorId,
                value : Value
            );
        }

        public static implicit operator CarbonProfileFactorValueSurrogate(CarbonProfileFactorValue value)
        {
            if (value is null)
            {
                return null;
            }

            return CarbonProfileFactorValueSurrogate.Create(value);
        }

        public static implicit operator CarbonProfileFactorValue(CarbonProfileFactorValueSurrogate value)
        {
            if (value is null)
            {
                return null;
            }

            // The cast succeeds because CreateInstance always constructs a
            // CarbonProfileFactorValue.
            return (CarbonProfileFactorValue)value.CreateInstance();
        }
    }
}
