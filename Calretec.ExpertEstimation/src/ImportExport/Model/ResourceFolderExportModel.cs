/*
 * Serializable contract for one resource folder. The folder forms a tree through a ParentId Guid,
 * and it has four nullable margin percentages that can each be left unset. ParentId is not
 * nullable, so a folder with no parent assigned carries Guid.Empty.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ResourceFolder")]
    public class ResourceFolderExportModel
    {
        [DataMember]
        public System.Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// ParentId is a Guid like Id, which is how folders link into a hierarchy without nesting.
        /// </summary>
        [DataMember]
        public System.Guid ParentId { get; set; }

        /// <summary>
        /// The four percentages are nullable and independent, so any of them can be exported as
        /// absent.
        /// </summary>
        [DataMember]
        public decimal? DirectCostMarginPercentage { get; set; }

        [DataMember]
        public decimal? OverheadCostMarginPercentage { get; set; }

        [DataMember]
        public decimal? DirectCostEscalationMarginPercentage { get; set; }

        [DataMember]
        public decimal? OverheadCostEscalationMarginPercentage { get; set; }
    }
}
