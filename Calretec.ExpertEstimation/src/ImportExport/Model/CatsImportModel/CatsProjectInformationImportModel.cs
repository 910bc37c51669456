using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
    /// <summary>
    /// CATS Project "Project" file contents
    /// </summary>
    public class CatsProjectInformationImportModel
    {
        /// <summary>
        /// CATS Project name
        /// </summary>
        [XmlAttribute(AttributeName = "project_name")]
        public string ProjectName { get; set; }

        /// <summary>
        /// ISO currency code for this project
        /// </summary>
        [XmlAttribute(AttributeName = "iso_currency_code")]
        public string ProjectCurrency { get; set; }

        /// <summary>
        /// The file creation details for this project
        /// </summary>
        [XmlElement(ElementName = "file")]
        public CatsProjectFileCreationInformationModel CreationInformation { get; set; }

        /// <summary>
        /// Currency conversion rates
        /// </summary>
        [System.Xml.Serialization.XmlArray("currencies")]
        public CatsProjectCurrencyImportModel[] Currencies { get; set; }
    }
}
