/*
 * Response holding a map from each item id that failed to update to its message strings.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleItemStatesResponse :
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
