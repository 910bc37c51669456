/*
 * Holds a cost estimate for export: an ordered list of CostEstimateLineExportModel entries plus
 * the calculation mode, what the estimate represents, and its question and managed defines. Both
 * classes are marked [Serializable] as well as being data contracts, so they can go through either
 * kind of serializer.
 */
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [DataContract(Name = "CostEstimate", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CostEstimateExportModel
    {
        /// <summary>
        /// Lines starts empty when built in code, so export code can append lines without a null
        /// check.
        /// </summary>
        public CostEstimateExportModel()
        {
            Lines = new List<CostEstimateLineExportModel>();
        }

        /// <summary>
        /// The explicit Name equals the property name, so renaming the property would leave the
        /// exported element name unchanged.
        /// </summary>
        [DataMember(Name = "Lines")]
        public IList<CostEstimateLineExportModel> Lines { get; set; }

        [DataMember]
        public CostEstimateCalculationMode Mode { get; set; }

        [DataMember]
        public EstimateRepresents EstimateRepresents { get; set; }

        [DataMember]
        public QuestionDefineExportModel[] QuestionDefines { get; set; }

        [DataMember]
        public ManagedDefineExportModel[] ManagedDefines { get; set; }
    }

    [Serializable]
    [DataContract(Name = "CostEstimateLine", Namespace = Constants.EXPORT_NAMESPACE)]
    public class CostEstimateLineExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        /// <summary>
        /// Quantity, Production and Number are nullable, so a blank value stays distinct from zero.
        /// </summary>
        [DataMember]
        public decimal? Quantity { get; set; }

        [DataMember]
        public decimal? Production { get; set; }

        [DataMember]
        public decimal? Number { get; set; }

        [DataMember]
        public Guid? ResourceId { get; set; }

        [DataMember]
        public string Formula { get; set; }

        [DataMember]
        public bool IsExcluded { get; set; }

        [DataMember]
        public MatrixItemIdentifier MatrixItemIdentifier { get; set; }

        [DataMember]
        public SerializableColor Highlight { get; set; }

        [DataMember]
        public bool IsBold { get; set; }

        [DataMember]
        public bool IsUnderlined { get; set; }

        [DataMember]
        public bool IsItalics { get; set; }

        [DataMember]
        public string Tags{ get; set; }
    }
}
