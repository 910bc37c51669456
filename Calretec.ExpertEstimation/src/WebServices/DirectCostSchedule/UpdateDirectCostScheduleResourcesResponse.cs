using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    /// <summary>
    /// Response for resource updates on schedule items; besides failures it reports resource id
    /// changes and whether progress updating had to stop.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleResourcesResponse :
        SaveWithIdsThatFailedResponseBase
    {
        public UpdateDirectCostScheduleResourcesResponse()
        {
            // Created empty so callers can read or add to the map without a null check; a
            // deserialized message may still replace it.
            IdMap = new Dictionary<Guid, Guid>();
        }

        #region Properties

        /// <summary>
        /// If set some resources changed 
        /// </summary>
        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public Dictionary<Guid, Guid> IdMap { get; set; }

        /// <summary>
        /// True if some progress can not be updated
        /// For example because of resource reaching startdate or enddate
        /// </summary>
        [ProtoBuf.ProtoMember(2)]
        [DataMember]
        public bool ShouldStop { get; set; }

        /// <summary>
        /// Unlike IdMap, this map has no initializer and stays null unless set.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion

    }

}
