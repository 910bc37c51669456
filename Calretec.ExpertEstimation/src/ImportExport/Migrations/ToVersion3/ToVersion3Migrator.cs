/*
 * A migration step tagged Migrator(3); all of its behaviour comes from XsltExportModelMigration.
 */
namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion3;

[Migrator(3)]
public class ToVersion3Migrator : XsltExportModelMigration
{
}
