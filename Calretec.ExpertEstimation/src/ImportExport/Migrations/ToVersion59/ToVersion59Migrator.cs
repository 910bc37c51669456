/*
 * A migration step tagged Migrator(59); all of its behaviour comes from XsltExportModelMigration.
 */
namespace Calretec.ExpertEstimation.ImportExport.Migrations.ToVersion59;

[Migrator(59)]
public class ToVersion59Migrator : XsltExportModelMigration
{
}
