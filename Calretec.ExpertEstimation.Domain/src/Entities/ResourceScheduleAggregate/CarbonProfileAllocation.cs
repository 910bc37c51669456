/*
 * Pairs a carbon profile id with an optional multiplier and is serialized with ProtoBuf using
 * member tags 1 and 2. The static Create turns an array of any ICarbonProfileAllocation into an
 * array of this concrete class. After construction, SetFactor is the only way to change the
 * multiplier.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Interfaces;
using ProtoBuf;

namespace Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate
{
    [ProtoContract]
    public sealed class CarbonProfileAllocation : ICarbonProfileAllocation, IGetPersisted
    {
        [ProtoMember(1)]
        public Guid CarbonProfileId { get; private set; }
        [ProtoMember(2)]
        public decimal? Multiplier { get; private set; }
        private CarbonProfileAllocation() { }
        public CarbonProfileAllocation(Guid carbonProfileId, decimal? factor)
        {
            CarbonProfileId = carbonProfileId;
            Multiplier = factor;
        }

        public void SetFactor(decimal? factor)
        {
            Multiplier = factor;
        }

        /// <summary>
        /// A null input array gives an empty array, never null. Elements that are already
        /// CarbonProfileAllocation are passed through as the same instances. Any other
        /// implementation is copied into a new instance with its id and multiplier.
        /// </summary>
        public static CarbonProfileAllocation[] Create<T>(T[] carbonProfileAllocation)
            where T : ICarbonProfileAllocation =>
            carbonProfileAllocation?.Select(GetOrCreate).ToArray() ??
            Array.Empty<CarbonProfileAllocation>();

        private static CarbonProfileAllocation GetOrCreate<T>(T carbonProfileAllocation)
            where T : ICarbonProfileAllocation =>
            carbonProfileAllocation as CarbonProfileAllocation ?? new CarbonProfileAllocation(carbonProfileAllocation.CarbonProfileId, carbonProfileAllocation.Multiplier);
    }
}
