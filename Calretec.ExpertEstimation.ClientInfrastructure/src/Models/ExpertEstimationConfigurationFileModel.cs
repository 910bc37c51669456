using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Models
{
    /// <summary>
    /// The installation's config.xml (the same file the shell launcher reads its server
    /// connections from): &lt;ExpertEstimation&gt;&lt;Configuration&gt; with the connections and
    /// the licence details entered at setup.
    /// </summary>
    [Serializable]
    [XmlRoot("ExpertEstimation")]
    public sealed class ExpertEstimationConfigurationFileModel
    {
        [XmlElement("Configuration")]
        public ConfigurationModel Configuration { get; set; } = new ConfigurationModel();

        [Serializable]
        public sealed class ConfigurationModel
        {
            [XmlArray("Connections")]
            [XmlArrayItem("Connection")]
            public ConnectionModel[] Connections { get; set; }

            [XmlElement("LicenceDetails")]
            public LicenceDetailsModel LicenceDetails { get; set; }
        }

        [Serializable]
        public sealed class ConnectionModel
        {
            [XmlAttribute("Name")]
            public string Name { get; set; }

            [XmlAttribute("Uri")]
            public string Uri { get; set; }
        }

        [Serializable]
        public sealed class LicenceDetailsModel
        {
            [XmlElement("LicenceKey")]
            public string LicenceKey { get; set; }

            [XmlElement("ProductEdition")]
            public string ProductEdition { get; set; }
        }
    }
}
