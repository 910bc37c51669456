/*
 * Export wrapper listing the level set for each project message type; the constructor starts it
 * with an empty list so entries can be added straight away.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectMessageSettings", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectMessageSettingsExportModel
    {
        public ProjectMessageSettingsExportModel()
        {
            ProjectMessageDefinedLevels = new List<ProjectMessageSettingExportModel>();
        }

        [DataMember]
        public IList<ProjectMessageSettingExportModel> ProjectMessageDefinedLevels { get; set; }
    }
}
