
/*
 * Carries, for one project, a Guid-to-bool map that flags which resources' rates are quoted.
 */
using ProtoBuf;

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.Resource
{
    [DataContract, ProtoContract]
    public sealed class BaseResourceIsQuotedRateUpdatedMessage : ProjectScopedMessage
    {
        [DataMember, ProtoMember(1, OverwriteList = true)]
        public Dictionary<Guid, bool> IsQuotedRatesById { get; set; } = new Dictionary<Guid, bool>();

        public BaseResourceIsQuotedRateUpdatedMessage()
            : base(Guid.Empty)
        { }

        /// <summary>
        /// Keeps a reference to the caller's dictionary, not a copy; passing null leaves the
        /// property null rather than empty.
        /// </summary>
        public BaseResourceIsQuotedRateUpdatedMessage(Guid projectId, Dictionary<Guid, bool> isQuotedRatesById)
            : base(projectId)
        {
            IsQuotedRatesById = isQuotedRatesById;
        }
    }
}
