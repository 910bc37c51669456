/*
 * Checks that importing a project file whose companion data files are absent fails with the
 * importer's own message rather than throwing, by running the real importer through its executable
 * invoker against a path that does not exist.
 */
using System;
using System.IO;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import;
using Calretec.ExpertEstimation.ImportExport;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The import of an older (.EE3) project runs the import program beside the client.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void MissingProjectFilesEndInADataErrorWithTheImportersMessage()
        {
            // The folder named by a fresh GUID is never created, so no data files can sit beside
            // Job.EE3 and the import has to fail.
            var fileName = Path.Combine(Path.GetTempPath(), "ee-client-" + Guid.NewGuid().ToString("N"), "Job.EE3");
            var importer = new VOProjectImporter(new ImportExeInvoker());

            var result = importer.Import(fileName, "net.tcp://localhost:5301/", Guid.Empty);

            Assert.Equal(ReturnStatus.Failed, result.Status);
            Assert.Contains("'Bases' data file", result.Error);
            Assert.Contains("could not be found", result.Error);
        }
    }
}
