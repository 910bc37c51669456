/*
 * Response carrying a map from each item id that could not be updated to its messages.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleExcludeFromProjectResponse :
        SaveWithIdsThatFailedResponseBase
    {
        #region Properties

        /// <summary>
        /// Left without an initializer, so readers get null until something assigns it.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }
}
