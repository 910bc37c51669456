/*
 * Export record linking a project to a policy definition by identifier and name; it carries both
 * the Serializable and DataContract attributes.
 */
using System;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [Serializable]
    [DataContract(Name = "ProjectPolicy", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectPolicyExportModel
    {
        [DataMember]
        public Guid PolicyDefinitionId { get; set; }

        [DataMember]
        public string PolicyName { get; set; }
    }
}
