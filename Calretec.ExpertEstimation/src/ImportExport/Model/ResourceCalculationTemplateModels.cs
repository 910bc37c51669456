/*
 * Contracts for a list of resource calculation templates. Each template bundles a name, a
 * description, a calculation sheet, a template calendar and a list of penalty rate
 * classifications, and each classification carries a factor. The list types create empty
 * collections in their constructors. The template type creates none, so its sheet, calendar and
 * classification list stay null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ResourceCalculationTemplates")]
    public class ResourceCalculationTemplateListExportModel
    {
        public ResourceCalculationTemplateListExportModel()
        {
            // Templates starts empty, so a new list serializes as an empty collection rather than
            // null.
            Templates = new List<ResourceCalculationTemplateExportModel>();
        }

        [DataMember]
        public IList<ResourceCalculationTemplateExportModel> Templates { get; set; }
    }

    /// <summary>
    /// There is no constructor, so all three nested parts of a new template are null until set.
    /// </summary>
    public class ResourceCalculationTemplateExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public ResourceCalculationSheetExportModel CalculationSheet { get; set; }

        [DataMember]
        public TemplateCalendarExportModel TemplateCalendar { get; set; }

        [DataMember]
        public PenaltyRateClassificationListExportModel ClassificationList { get; set; }
    }

    [DataContract(Namespace = "http://calretec.example/ExpertEstimation", Name = "ResourceCalculationTemplates")]
    public class PenaltyRateClassificationListExportModel
    {
        public PenaltyRateClassificationListExportModel()
        {
            // Classifications starts as an empty array rather than null, so callers can iterate it
            // without checking.
            Classifications = new PenaltyRateClassificationExportModel[0];
        }

        [DataMember]
        public PenaltyRateClassificationExportModel[] Classifications { get; set; }
    }

    public class PenaltyRateClassificationExportModel
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Factor is a required decimal and is 0 when never set.
        /// </summary>
        [DataMember]
        public decimal Factor { get; set; }
    }
}
