/*
 * Carries a project id, an optional ClientId and a map from item id to MatrixItemIdentifier, in a
 * form protobuf-net and DataContractSerializer both handle. Entries are added after construction.
 */
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Dtos.Matrices;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct
{
    [ProtoContract]
    [DataContract]
    public sealed class DirectCostScheduleItemMatrixItemsChangedMessage : ProjectScopedMessage
    {
        /// <summary>
        /// OverwriteList makes protobuf-net replace this empty default rather than add incoming
        /// pairs to it.
        /// </summary>
        [ProtoMember(1, OverwriteList = true)]
        [DataMember]
        public Dictionary<Guid, MatrixItemIdentifier> MatrixItemIdentifierByItemId { get; set; } =
            new Dictionary<Guid, MatrixItemIdentifier>();

        public DirectCostScheduleItemMatrixItemsChangedMessage() : base(Guid.Empty)
        {
        }

        public DirectCostScheduleItemMatrixItemsChangedMessage(Guid projectId, int? clientId = null) :
            base(projectId)
        {
            ClientId = clientId;
        }
    }
}
