/*
 * Export record for one formatting element override, holding which element, whether the override
 * is on, and an optional WPF colour, where null stores no colour.
 */
using System.Runtime.Serialization;
using System.Windows.Media;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ImportExport.Model
{
    [DataContract(Name = "FormattingElement", Namespace = "http://calretec.com.au/ExpertEstimation")]
    public class ProjectFormattingElementModel
    {
        [DataMember] public FormattingElement Element { get; set; }

        [DataMember] public bool Override { get; set; }

        [DataMember] public Color? Colour { get; set; }
    }
}
