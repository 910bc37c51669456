/*
 * Wraps spread groups in a data contract named SpreadGroups, so that a whole list can be exported
 * and read back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "SpreadGroups", Namespace = ImportExportConsts.DataContractExportNamespace)]
    public class SpreadGroupListExportModel
    {
        /// <summary>
        /// DataContractSerializer does not run constructors. After reading a file, Groups holds
        /// what the file contained, not this empty collection.
        /// </summary>
        public SpreadGroupListExportModel()
        {
            Groups = new Collection<SpreadGroupExportModel>();
        }

        [DataMember]
        public ICollection<SpreadGroupExportModel> Groups { get; set; }
    }
}
