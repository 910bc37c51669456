/*
 * Carries one post-margin adjustment line in a form that both DataContract and protobuf-net can
 * serialize. Create copies the line number, description and amount from any IPostMarginAdjustment.
 */
using System.Runtime.Serialization;
using ProtoBuf;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Calculators.ProjectSummary;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Dtos.Reports
{
    [DataContract, ProtoContract]
    public class PostMarginAdjustmentDto : IPostMarginAdjustment, IGetPersisted
    {
        [DataMember, ProtoMember(1)]
        public int LineNumber { get; set; }

        [DataMember, ProtoMember(2)]
        public string Description { get; set; }

        /// <summary>
        /// Stays null unless a value is assigned, and Create passes a null source amount through
        /// unchanged.
        /// </summary>
        [DataMember, ProtoMember(3)]
        public decimal? Amount { get; set; } = null;

        /// <summary>
        /// Reads adjustment without a null check, so a null argument throws NullReferenceException.
        /// ProjectMarginSettingsDto.Create uses this as a method group in Select.
        /// </summary>
        public static PostMarginAdjustmentDto Create(IPostMarginAdjustment adjustment)
        {
            return new PostMarginAdjustmentDto()
                   {
                       LineNumber = adjustment.LineNumber,
                       Description = adjustment.Description,
                       Amount      = adjustment.Amount
                   };
        }
    }
}
