/*
 * Pairs a carbon factor id with an optional decimal value, forming one entry in a carbon profile.
 * Create copies a DTO or another factor value into a new instance. UpdateValue changes the value
 * in place, which CarbonProfile.SyncFactorValues relies on.
 */
using System;

using ProtoBuf;

using Calretec.ExpertEstimation.Domain.Surrogates;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Entities.CarbonProfileAggregate
{
    [ProtoContract(Surrogate = typeof(CarbonProfileFactorValueSurrogate))]
    public sealed class CarbonProfileFactorValue : ICarbonProfileFactorValue
    {
        private CarbonProfileFactorValue()
        { }

        public CarbonProfileFactorValue(Guid carbonFactorId, decimal? value)
        {
            CarbonFactorId = carbonFactorId;
            Value = value;
        }

        /// <summary>
        /// Id aliases CarbonFactorId, so a value is identified by the factor it belongs to, and
        /// setting either one sets both.
        /// </summary>
        public Guid Id
        {
            get => CarbonFactorId;
            private set => CarbonFactorId = value;
        }

        public Guid CarbonFactorId { get; private set; }

        public decimal? Value { get; private set; }

        public static ICarbonProfileFactorValue Create(CarbonProfileFactorValueDto item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            return new CarbonProfileFactorValue(item.CarbonFactorId, item.Value);
        }
        /// <summary>
        /// Builds a separate instance, so later UpdateValue calls on the copy do not touch the
        /// source.
        /// </summary>
        public static ICarbonProfileFactorValue Create(ICarbonProfileFactorValue item)
        {
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            return new CarbonProfileFactorValue(item.CarbonFactorId, item.Value);
        }

        public void UpdateValue(decimal? value) => Value = value;
    }
}
