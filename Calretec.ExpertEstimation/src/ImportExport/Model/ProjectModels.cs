/*
 * Serializable data contracts for a project's security settings and its user-defined columns. All
 * of them share the ExpertEstimation contract namespace, and each takes its serialized name from
 * the Name on its contract, not from the class name. A project security configuration holds an
 * inheritance flag and an array of group entries. Each group entry pairs one group id with an
 * array of privilege ids. The columns container keeps schedule columns and resource columns in two
 * separate lists of the same column shape.
 */
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "GroupSecurityConfiguration")]
    public class GroupSecurityConfigurationExportModel
    {
        [DataMember]
        public System.Guid GroupId { get; set; }

        [DataMember]
        public System.Guid[] Privileges { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ProjectSecurityConfiguration")]
    public class ProjectSecurityConfigurationExportModel
    {
        [DataMember]
        public bool IsInherited { get; set; }

        [DataMember]
        public GroupSecurityConfigurationExportModel[] GroupPrivileges { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ProjectUserDefinedColumn")]
    public class ProjectUserDefinedColumnExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Reference { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ProjectUserDefinedColumns")]
    public class ProjectUserDefinedColumnsExportModel
    {
        /// <summary>
        /// The list starts empty both here and in the constructor, so code that builds the
        /// container can add columns without checking for null.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.IList<ProjectUserDefinedColumnExportModel> ScheduleUserDefinedColumnExportModels { get; set; } =
            new System.Collections.Generic.List<ProjectUserDefinedColumnExportModel>();

        [DataMember]
        public System.Collections.Generic.IList<ProjectUserDefinedColumnExportModel> ResourceUserDefinedColumnExportModels { get; set; } =
            new System.Collections.Generic.List<ProjectUserDefinedColumnExportModel>();

        /// <summary>
        /// Both lists get fresh empty instances again, replacing those made by the property
        /// initializers.
        /// </summary>
        public ProjectUserDefinedColumnsExportModel()
        {
            ScheduleUserDefinedColumnExportModels = new System.Collections.Generic.List<ProjectUserDefinedColumnExportModel>();
            ResourceUserDefinedColumnExportModels = new System.Collections.Generic.List<ProjectUserDefinedColumnExportModel>();
        }
    }
}
