/*
 * Reports, as four serialized flags, which kinds of target a spreadsheet substitution reached, and
 * combines them with the base response result into a computed Success.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Dtos.Spreadsheets
{
    [ProtoContract]
    [DataContract]
    public class SubstituteSpreadsheetResponse : ResponseBase
    {
        [ProtoMember(1)]
        [DataMember]
        public bool SubstitutedOnResources { get; set; }

        [ProtoMember(2)]
        [DataMember]
        public bool SubstitutedOnGlobalDefines { get; set; }

        [ProtoMember(3)]
        [DataMember]
        public bool SubstitutedOnCostEstimateManagedDefines{ get; set; }

        [ProtoMember(4)]
        [DataMember]
        public bool SubstitutedOnCalculationTemplateManagedDefines { get; set; }

        /// <summary>
        /// This Success hides the base member rather than overriding it, so the combined check
        /// applies only through a SubstituteSpreadsheetResponse reference, while a ResponseBase
        /// reference reads the base value. For example, all four flags true with base.Success false
        /// gives false. The property is never serialized.
        /// </summary>
        [ProtoIgnore]
        public new bool Success
        {
            get
            {
                return this.SubstitutedOnResources && this.SubstitutedOnGlobalDefines && this.SubstitutedOnCostEstimateManagedDefines && this.SubstitutedOnCalculationTemplateManagedDefines && base.Success;
            }
        }

        [ProtoMember(1000)]
        [DataMember]
        public override List<ResponseMessage> ErrorMessages { get; set; } = new List<ResponseMessage>();

        [ProtoMember(1001)]
        [DataMember]
        public override List<ResponseMessage> InfoMessages { get; set; } = new List<ResponseMessage>();
    }
}
