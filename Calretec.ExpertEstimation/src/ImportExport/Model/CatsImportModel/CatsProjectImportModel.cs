/*
 * Serves as the XmlSerializer root for a CATS project file. The project element holds tender data,
 * which carries the currencies, plus three lists for items, groups and resources, each read from
 * its own wrapper element.
 */
using System;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel
{
    [Serializable]
    [XmlRoot(ElementName = "project")]
    public class CatsProjectImportModel
    {
	    [XmlElement(ElementName = "tender_data")]
	    public CatsProjectInformationImportModel ProjectInformation { set; get; }
        
        /// <summary>
        /// XmlSerializer leaves any of these arrays null when its wrapper element is absent, so
        /// readers must check before enumerating.
        /// </summary>
        [XmlArray("items")]
        public CatsProjectItemImportModel[] ScheduleItems { set; get; }

        [XmlArray("groups")]
        public CatsProjectGroupResourceImportModel[] GroupResources { set; get; }

        [XmlArray("resources")]
        public CatsProjectBaseResourceImportModel[] BaseResources { set; get; }
    }
}
