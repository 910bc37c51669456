/*
 * Request messages for spread group operations, each marked for both protobuf-net and DataContract
 * serialization. Every class except AddSpreadGroupRequest carries a single list under protobuf tag
 * 1. That list starts out empty, so an instance built with no entries holds an empty list rather
 * than null. No class validates or de-duplicates its entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;

namespace Calretec.ExpertEstimation.WebServices.SpreadGroup
{
    #region AddSpreadGroupRequest

    /// <summary>
    /// Represents the Add Multiple SpreadGroup's Port Request
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class AddSpreadGroupRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// The class declares no members, so an instance carries no data beyond its type.
        /// </summary>
        public AddSpreadGroupRequest()
        {
        }
    }

    #endregion

    #region RemoveGroupsRequest

    /// <summary>
    /// Carries the ids of groups to delete; an id listed twice is sent twice.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class RemoveGroupsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// All the group ids to delete
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<Guid> GroupsToDelete { get; set; } = new List<Guid>();

        public RemoveGroupsRequest()
        {
        }
    }

    #endregion

    #region ReInsertGroupsRequest

    /// <summary>
    /// Carries whole group models rather than ids, so a re-insert can rebuild each group from the
    /// message alone.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class ReInsertGroupsRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// All the groups to re insert
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<SpreadGroupReInsertModel> GroupsToReInsert { get; set; } = new List<SpreadGroupReInsertModel>();

        public ReInsertGroupsRequest()
        {
        }
    }

    #endregion

    #region UpdateSpreadGroupAllocationRequest

    /// <summary>
    /// Batches allocation updates so several groups are updated in one message.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateSpreadGroupAllocationRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Gets the SpreadGroup Update Request
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateSpreadGroupRequestDto> Requests { get; set; } = new List<UpdateSpreadGroupRequestDto>();

        public UpdateSpreadGroupAllocationRequest()
        {
        }
    }

    #endregion

    #region UpdateNameRequest

    [ProtoContract]
    [DataContract]
    public class UpdateNameRequest : IRequest, IRequestResponse
    {
        /// <summary>
        /// Protobuf matches fields by tag number, so changing the 1 breaks compatibility with peers
        /// that still use the old tag.
        /// </summary>
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateSpreadGroupNameRequestDto> Requests { get; set; } = new List<UpdateSpreadGroupNameRequestDto>();
        public UpdateNameRequest()
        {
        }
    }

    #endregion

    #region UpdateDescriptionRequest

    /// <summary>
    /// Follows the same batching shape as UpdateNameRequest, with description DTOs in place of name
    /// DTOs.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateDescriptionRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateSpreadGroupDescriptionRequestDto> Requests { get; set; } = new List<UpdateSpreadGroupDescriptionRequestDto>();
        public UpdateDescriptionRequest()
        {
        }
    }

    #endregion

    #region UpdateUnitRequest

    /// <summary>
    /// Batches unit updates in the same single-list shape as the name and description requests.
    /// </summary>
    [ProtoContract]
    [DataContract]
    public class UpdateUnitRequest : IRequest, IRequestResponse
    {
        [ProtoMember(1)]
        [DataMember]
        public List<UpdateSpreadGroupUnitRequestDto> Requests { get; set; } = new List<UpdateSpreadGroupUnitRequestDto>();
        public UpdateUnitRequest()
        {
        }
    }

    #endregion
}
