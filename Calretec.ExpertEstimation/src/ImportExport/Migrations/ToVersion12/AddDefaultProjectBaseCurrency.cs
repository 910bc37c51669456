/*
 * Adds a ProjectBaseCurrency element holding "AUD" to any document that has a root element,
 * placing it with InsertOrderedNode. A null or rootless document is returned as it was.
 */
using Calretec.ExpertEstimation.Extensions;
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion12
{
    [Migrator(12)]
    public sealed class AddDefaultProjectBaseCurrency : IExportModelMigration
    {
        /// <summary>
        /// Same namespace as the DataContract export models, so the new element matches how they
        /// serialise.
        /// </summary>
        private const string Namespace = "http://calretec.com.au/ExpertEstimation";

        public XmlDocument Migrate(XmlDocument source)
        {
            if (source != null && source.DocumentElement != null)
            {
                var newElement = source.CreateElement("ProjectBaseCurrency", Namespace);
                newElement.InnerText = "AUD";
                source.InsertOrderedNode(newElement);
            }
            return source;
        }
    }
}
