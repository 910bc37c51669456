/*
 * Sends a project's updated carbon factors together with a lookup from a grouping string to a
 * factor id.
 */
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CarbonFactors
{
    [DataContract]
    [ProtoContract]
    public sealed class CarbonFactorsUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Starts as Array.Empty. With OverwriteList, a deserialized array replaces it outright.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public CarbonFactorDto[] Factors { get; private set; } = Array.Empty<CarbonFactorDto>();

        /// <summary>
        /// Like Factors, this has a private setter, so only the constructor or a serializer assigns
        /// it.
        /// </summary>
        [DataMember, ProtoMember(2, OverwriteList = true)]
        public Dictionary<string, Guid> FactorIdByGrouping { get; private set; } = new();

        /// <summary>
        /// Private, so callers must use the public constructor, and only serializers reach this
        /// one.
        /// </summary>
        private CarbonFactorsUpdatedMessage()
            : base(Guid.Empty)
        {
        }

        public CarbonFactorsUpdatedMessage(Guid projectId, CarbonFactorDto[] factors, Dictionary<string, Guid> factorIdByGrouping)
            : base(projectId)
        {
            Factors = factors;
            FactorIdByGrouping = factorIdByGrouping;
        }
    }
}
