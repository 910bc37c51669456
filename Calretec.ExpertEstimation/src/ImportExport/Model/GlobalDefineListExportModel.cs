/*
 * Wraps a list of global defines as one contract named GlobalDefines; the constructor starts the
 * list empty so defines can be added without a null check.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "GlobalDefines", Namespace = Constants.EXPORT_NAMESPACE)]
    public class GlobalDefineListExportModel
    {
        public GlobalDefineListExportModel()
        {
            GlobalDefines = new List<GlobalDefineExportModel>();
        }

        [DataMember]
        public IList<GlobalDefineExportModel> GlobalDefines { get; set; }
    }
}
