/*
 * Reports failures as a map from each item id to its message strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class ReplaceDirectCostTextResponse :
        SaveWithIdsThatFailedResponseBase
    {
        #region Properties

        /// <summary>
        /// Unlike the other FailedUpdatedItems overrides shown, this one starts as an empty
        /// dictionary, so adding entries after construction needs no null check.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; } = new Dictionary<Guid, string[]> ();

        #endregion
    }
}
