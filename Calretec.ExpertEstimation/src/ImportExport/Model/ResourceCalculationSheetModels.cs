/*
 * Container contracts that hold the line lists for a calculation sheet and for a template
 * calendar. Each constructor starts its lists empty, so code that builds these objects can add
 * lines at once. The DataMember names are fixed to "Lines" and "ManagedDefines". A later rename of
 * a property therefore does not change the serialized element name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ResourceCalculationSheet")]
    public class ResourceCalculationSheetExportModel
    {
        public ResourceCalculationSheetExportModel()
        {
            Lines = new List<ResourceCalculationSheetLineExportModel>();
            ManagedDefines = new List<ManagedDefineExportModel>();
        }

        /// <summary>
        /// The explicit Name keeps the element name stable whatever the property is called.
        /// </summary>
        [DataMember(Name = "Lines")]
        public IList<ResourceCalculationSheetLineExportModel> Lines { get; set; }

        /// <summary>
        /// This list starts empty, as Lines does, and holds ManagedDefineExportModel entries.
        /// </summary>
        [DataMember(Name = "ManagedDefines")]
        public IList<ManagedDefineExportModel> ManagedDefines { get; set; }
    }

    [System.Serializable]
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "TemplateCalendar")]
    public class TemplateCalendarExportModel
    {
        public TemplateCalendarExportModel()
        {
            Lines = new List<TemplateCalendarLineExportModel>();
        }

        [DataMember(Name = "Lines")]
        public IList<TemplateCalendarLineExportModel> Lines { get; set; }
    }
}
