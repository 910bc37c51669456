/*
 * Declares a migration that takes an XML export document and returns the migrated document.
 */
using System.Xml;

namespace Calretec.ExpertEstimation.ImportExport
{
    public interface IExportModelMigration
    {
        XmlDocument Migrate(XmlDocument source);
    }
}
