/*
 * Export record pairing a project message type, stored as a string, with the level chosen for that
 * type.
 */
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.ProjectMessageTypes;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "ProjectMessageSetting", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectMessageSettingExportModel
    {
        [DataMember]
        public string ProjectMessageType { get; set; }

        [DataMember]
        public ProjectMessageLevel ProjectMessageLevel { get; set; }
    }
}
