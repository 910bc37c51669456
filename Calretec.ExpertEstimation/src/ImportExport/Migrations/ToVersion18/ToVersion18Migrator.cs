/*
 * Marks an empty XsltExportModelMigration subclass as the migrator for version 18.
 */
using System.Xml.XPath;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion18
{
    [Migrator(18)]
    public class ToVersion18Migrator : XsltExportModelMigration
    {
    }
}
