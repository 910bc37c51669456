/*
 * Marks an empty XsltExportModelMigration subclass as the migrator for version 1.
 */
using Calretec.ExpertEstimation.ImportExport;

namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion1
{
    [Migrator(1)]
    public sealed class AnExampleMigration : XsltExportModelMigration
    {
    }
}
