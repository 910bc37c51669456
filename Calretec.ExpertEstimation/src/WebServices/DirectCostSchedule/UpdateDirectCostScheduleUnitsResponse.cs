/*
 * Response whose only own member maps failed item ids to arrays of messages.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleUnitsResponse :
        SaveWithIdsThatFailedResponseBase
    {

        #region Properties

        /// <summary>
        /// No initializer, so the map is null until assigned.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }
}
