/*
 * Export wrapper for a project's save points; SavePoints has no default and stays null unless
 * assigned.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectSavePoints", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectSavePointsExportModel
    {
        [DataMember]
        public ProjectSavePointExportModel[] SavePoints { get; set; }
    }
}
