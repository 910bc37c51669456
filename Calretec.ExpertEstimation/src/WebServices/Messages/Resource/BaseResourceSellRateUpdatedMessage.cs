
/*
 * Carries updated sell rates for one project as a map from Guid to nullable decimal.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class BaseResourceSellRateUpdatedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// Values are decimal?, so an entry may hold null rather than a number; OverwriteList keeps
        /// protobuf-net from merging into the initial dictionary.
        /// </summary>
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, decimal?> UpdatedSellRatesById { get; set; } = new Dictionary<Guid, decimal?>();

        public BaseResourceSellRateUpdatedMessage()
            : base(Guid.Empty)
        { }

        public BaseResourceSellRateUpdatedMessage(Guid projectId, Dictionary<Guid, decimal?> updatedSellRatesById)
            : base(projectId)
        {
            UpdatedSellRatesById = updatedSellRatesById;
        }
    }
}
