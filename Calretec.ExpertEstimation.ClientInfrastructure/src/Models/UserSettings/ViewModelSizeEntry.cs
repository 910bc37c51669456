/*
 * Pairs a view model name with its saved window placement: the name is written as an XML attribute
 * and the placement as a child element.
 */
using System.Xml.Serialization;
using Calretec.ExpertEstimation.ClientInfrastructure.Controls.WindowsLayout;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings
{
    public class ViewModelSizeEntry
    {
        [XmlAttribute("ViewModelName")]
        public string ViewModelName { get; set; }

        public WindowPlacement Size { get; set; }
    }
}
