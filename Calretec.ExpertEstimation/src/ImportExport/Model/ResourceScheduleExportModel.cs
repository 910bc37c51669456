using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    /// <summary>
    /// The ResourceSchedule data transfer model will hold all the Resource data and its relevant child data. 
    /// It will be a composite model such that it will allow us to import or export a single resource, a folder with all levels of subfolders, or a 
    /// set of folders and their content. 
    /// </summary>
    [Serializable]
    [DataContract(Name = "ResourceSchedule", Namespace = "http://vendor.example/ExpertEstimation")]
    public class ResourceScheduleExportModel
    {
        /// <summary>
        /// The DataContractSerializer does not run this constructor when reading, so after an
        /// import any collection missing from the input stays null rather than empty. Callers must
        /// null-check.
        /// </summary>
        public ResourceScheduleExportModel()
        {
            // Starting every collection empty lets an export of a single resource, or of folders
            // alone, serialize the other lists as empty elements instead of nil.
            Resources = new List<ResourceExportModel>();
            ResourceTypes = new List<ResourceTypeExportModel>();
            ResourceFolders = new List<ResourceFolderExportModel>();
            CarbonFactors = new List<CarbonFactorExportModel>();
            CarbonProfiles = new List<CarbonProfileExportModel>();
        }

        [DataMember]
        public ICollection<ResourceFolderExportModel> ResourceFolders { get; set; }

        [DataMember]
        public ICollection<ResourceExportModel> Resources { get; set; }

        [DataMember]
        public ICollection<ResourceTypeExportModel> ResourceTypes { get; set; }

        [DataMember]
        public ICollection<CarbonFactorExportModel> CarbonFactors { get; set; }

        [DataMember]
        public ICollection<CarbonProfileExportModel> CarbonProfiles { get; set; }
    }
}
