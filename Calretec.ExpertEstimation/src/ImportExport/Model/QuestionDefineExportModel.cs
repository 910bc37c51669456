/*
 * Serializable contract for one defined question: its position, name and prompt text, a nullable
 * current value next to a required default value, and optional decimal places and bounds. Any of
 * these optional fields can be exported as absent.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "QuestionDefine")]
    public class QuestionDefineExportModel
    {
        [DataMember]
        public int OrderNumber { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Question { get; set; }

        [DataMember]
        public decimal? Value { get; set; }

        [DataMember]
        public decimal DefaultValue { get; set; }

        /// <summary>
        /// This field, MinValue and MaxValue are nullable, so a question can export with no
        /// precision or range at all.
        /// </summary>
        [DataMember]
        public int? DecimalPlaces { get; set; }

        [DataMember]
        public decimal? MinValue { get; set; }

        [DataMember]
        public decimal? MaxValue { get; set; }
    }
}
