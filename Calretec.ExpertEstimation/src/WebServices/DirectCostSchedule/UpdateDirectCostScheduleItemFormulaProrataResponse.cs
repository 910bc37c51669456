/*
 * Response that returns a list of DTOs handed in at construction, alongside the failed-item map.
 * The public constructor takes that list, and the protected parameterless one lets serializers and
 * subclasses create the object without it.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.WebServices.DirectCostSchedule
{
    [ProtoBuf.ProtoContract]
    [DataContract(IsReference = true)]
    public class UpdateDirectCostScheduleItemFormulaProrataResponse :
        SaveWithIdsThatFailedResponseBase
    {

        #region Constructors

        protected UpdateDirectCostScheduleItemFormulaProrataResponse()
        {
        }

        /// <summary>
        /// Initializers run before this body, so the empty default list is replaced by the
        /// argument. Passing null leaves the property null.
        /// </summary>
        public UpdateDirectCostScheduleItemFormulaProrataResponse(List<DirectCostScheduleItemPreviousStateForFormulaProrataDto> originalCostScheduleItems)
        {
            OriginalCostScheduleItems = originalCostScheduleItems;
        }

        #endregion

        #region Properties

        [ProtoBuf.ProtoMember(1)]
        [DataMember]
        public List<DirectCostScheduleItemPreviousStateForFormulaProrataDto> OriginalCostScheduleItems  { get; set; } =
            new List<DirectCostScheduleItemPreviousStateForFormulaProrataDto>();

        /// <summary>
        /// No initializer, so the map is null until assigned.
        /// </summary>
        [ProtoBuf.ProtoMember(1000)]
        [DataMember]
        public override Dictionary<Guid, string[]> FailedUpdatedItems { get; set; }

        #endregion
    }

}
