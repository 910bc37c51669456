namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
    public class CatsProjectFileCreationInformationModel
    {
        /// <summary>
        /// Kept as a string, so the date is never parsed or checked here.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "creation_date")]
        public string CreationDateTimeOffset { get; set; }
        /// <summary>
        /// User who created the file. 
        /// 
        /// If the CATSMaster has been used then this is in format of: "[winnt] user who runs catsmaster". 
        /// 
        /// If it is not recognised  then just appears as user who runs catsmaster).
        /// </summary>
        [System.Xml.Serialization.XmlAttribute(AttributeName = "creation_by")]
        public string CreatedBy { get; set; }
    }
}
