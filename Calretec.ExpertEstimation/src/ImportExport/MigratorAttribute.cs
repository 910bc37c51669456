/*
 * Marks a migration class with its target version; XsltExportModelMigration.Migrate throws for
 * classes without this attribute.
 */
using System;

namespace Calretec.ExpertEstimation.ImportExport
{
    public sealed class MigratorAttribute : Attribute
    {
        private readonly int _toVersion;

        public MigratorAttribute(int migratorNumber)
        {
            _toVersion = migratorNumber;
        }

        public int ToVersion => _toVersion;
    }
}
