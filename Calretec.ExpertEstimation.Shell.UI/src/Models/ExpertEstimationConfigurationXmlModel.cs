/*
 * XmlSerializer maps config.xml onto these classes. The root holds one Configuration element, and
 * its Connections array yields one ConnectionXmlModel per Connection element, read from the Name
 * and Uri attributes.
 */
using System;
using System.Xml.Serialization;

namespace Calretec.ExpertEstimation.Shell.UI.Models
{
    /// <summary>
    /// The machine-wide config.xml that lists the servers offered to every user:
    /// &lt;ExpertEstimation&gt;&lt;Configuration&gt;&lt;Connections&gt;&lt;Connection Name="..." Uri="host:port" /&gt;...
    /// </summary>
    [Serializable]
    [XmlRoot("ExpertEstimation")]
    public sealed class ExpertEstimationConfigurationXmlModel
    {
        /// <summary>
        /// The initializer gives a non-null Configuration even when the document has no
        /// Configuration element.
        /// </summary>
        [XmlElement("Configuration")]
        public ConfigurationXmlModel Configuration { get; set; } = new ConfigurationXmlModel();

        [Serializable]
        public sealed class ConfigurationXmlModel
        {
            /// <summary>
            /// This property has no initializer, so it stays null when the Connections element is
            /// absent; readers must handle null.
            /// </summary>
            [XmlArray("Connections")]
            [XmlArrayItem("Connection")]
            public ConnectionXmlModel[] Connections { get; set; }
        }

        [Serializable]
        public sealed class ConnectionXmlModel
        {
            [XmlAttribute("Name")]
            public string Name { get; set; }

            [XmlAttribute("Uri")]
            public string Uri { get; set; }
        }
    }
}
