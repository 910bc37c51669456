/*
 * Loads exported project data into an XML document, reads its model version, runs every migrator
 * whose target version lies above that version and at or below the requested one in ascending
 * order, and deserializes the result into a ProjectExportModel. Migrators are found by scanning
 * the assembly of IExportModelMigration for concrete classes carrying MigratorAttribute. The same
 * load result is later passed to ReinsertElementsIntoModel, so the loading and reinsertion steps
 * work as a pair around the migration.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Calretec.ExpertEstimation.Domain.Services.ImportExport.Loader;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Model;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport
{
    public class ExportModelMigrationDomainService : DomainService, IExportModelMigrationDomainService
    {
        public ProjectExportModel MigrateToCurrentVersion(byte[][] data, bool cleanProjectId = false)
        {
            return MigrateToVersion(data, ProjectExportModel.GetCurrentModelVersion(), cleanProjectId);
        }

        private ProjectExportModel MigrateToVersion(byte[][] data, int migrateToVersion, bool cleanProjectId = false)
        {
            var loadResult = ExportModelHelper.LoadExportModel(data, true);

            //// First, get model version.
            var xmlDocument = loadResult.XmlDocument;
            var elementsByTagName = xmlDocument.GetElementsByTagName("Version");
            // A document without a Version element is treated as version 1; non-numeric text makes
            // Convert.ToInt32 throw a FormatException.
            var sourceVersion = Convert.ToInt32(elementsByTagName.Count > 0 ? elementsByTagName[0].InnerText : "1");

            // Callers must handle a null result when the data is newer than the requested version.
            if (sourceVersion > migrateToVersion)
            {
                // Return NULL if import file is higher version than this backend supports.
                // This should normally not happen. But might in a wrongly updated env.
                return null;
            }

            // For example, source version 3 and target 5 run the migrators with ToVersion 4 and
            // then 5, each on the previous one's output.
            var result = DeserializeToModel(ExecuteMigrators(migrateToVersion, sourceVersion, xmlDocument));

            // The version is set after deserialization, so the model carries the target version
            // even when no migrator ran.
            result.Version = migrateToVersion;
            ExportModelHelper.ReinsertElementsIntoModel(result, loadResult);

            if (cleanProjectId && result.Id != null)
            {
                result.Id = null;
            }

            return result;
        }

        private static ProjectExportModel DeserializeToModel(System.Xml.XmlDocument result)
        {
            var serializer = new DataContractSerializer(typeof(ProjectExportModel));
            var reader = new System.Xml.XmlNodeReader(result);
            return (ProjectExportModel)serializer.ReadObject(reader);
        }

        private static System.Xml.XmlDocument ExecuteMigrators(int migrateToVersion, int sourceVersion, System.Xml.XmlDocument source)
        {
            // The query is lazy and runs at the foreach; each matching type needs a public
            // parameterless constructor for Activator.CreateInstance, and types without the
            // attribute are skipped.
            var migrators = typeof(IExportModelMigration)
                .Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IExportModelMigration).IsAssignableFrom(t))
                .Select(t => new { t, metadata = t.GetCustomAttribute<MigratorAttribute>() })
                .Where(a => a.metadata != null && a.metadata.ToVersion > sourceVersion && a.metadata.ToVersion <= migrateToVersion)
                .OrderBy(a => a.metadata.ToVersion)
                .Select(a => (IExportModelMigration)Activator.CreateInstance(a.t));

            var current = source;

            // With no matching migrators the source document is returned unchanged.
            foreach (var migrator in migrators)
            {
                current = migrator.Migrate(current);
            }

            return current;
        }
    }
}
