/*
 * Export wrapper holding the project's formatting element entries; the array has no default and is
 * null unless assigned.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectFormatting", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectFormattingExportModel
    {
        [DataMember]
        public ProjectFormattingElementModel[] FormattingElements { get; set; }
    }
}
