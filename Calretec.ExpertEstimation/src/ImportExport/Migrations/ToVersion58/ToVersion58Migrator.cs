/*
 * A migration step tagged Migrator(58); all of its behaviour comes from XsltExportModelMigration.
 */
namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion58;

[Migrator(58)]
public class ToVersion58Migrator : XsltExportModelMigration
{
}
