/*
 * Checks a pair of XML files, one for direct costs and one for overhead costs, and then passes
 * their raw bytes to the server's import command. CanImport only checks that both names end in
 * .xml, that both files exist and that both deserialize. Import rereads the files and runs each
 * validator over both parsed models. If any rule reports a non-blank message, it returns a Failed
 * result with the messages joined; only otherwise is the server called. The server's status,
 * project id and error text are then mapped into the returned ImportResult.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import.CatsValidationRules;
using Calretec.ExpertEstimation.ImportExport;
using Calretec.ExpertEstimation.ImportExport.Model.CatsImportModel;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects.Create.Import
{
    /// <summary>
    /// Imports a project from the two XML cost schedule files (direct and overhead costs, root
    /// element "project"): both are read and checked by every IValidateCatsXml rule, then sent to
    /// the connected server, which builds the project from them.
    /// </summary>
    public class CatsXmlProjectImporter : ICatsProjectImporter
    {
        private readonly IProjectManagementCommandService _projectManagementCommandService;
        private readonly IEnumerable<IValidateCatsXml> _validators;

        public CatsXmlProjectImporter(IProjectManagementCommandService projectManagementCommandService, IEnumerable<IValidateCatsXml> validators)
        {
            _projectManagementCommandService = projectManagementCommandService;
            _validators = validators;
        }

        public bool CanImport(string dcFileName, string ohFileName)
        {
            // The checks short-circuit from left to right, so a missing or non-.xml file is never
            // read. A file that the serializer rejects as XML or as a model gives false instead of
            // throwing.
            return IsXmlFile(dcFileName) && IsXmlFile(ohFileName) && TryRead(dcFileName) != null && TryRead(ohFileName) != null;
        }

        public ImportResult Import(string dcDataFileName, string ohDataFileName, string serverEndpoint, Guid folderId)
        {
            // The bytes are read once and reused. Each validator parses fresh models from them, so
            // one rule's changes to a model cannot reach another rule, and the same bytes that
            // were checked are the ones sent to the server.
            var dcBytes = System.IO.File.ReadAllBytes(dcDataFileName);
            var ohBytes = System.IO.File.ReadAllBytes(ohDataFileName);

            // A rule that returns null counts as reporting no errors. Blank messages are ignored,
            // so they cannot fail an import on their own.
            var errors = _validators
                .SelectMany(validator => validator.ValidateModels(Deserialize(dcBytes), Deserialize(ohBytes)) ?? Enumerable.Empty<string>())
                .Where(error => !string.IsNullOrWhiteSpace(error))
                .ToList();
            if (errors.Any())
            {
                return new ImportResult { Status = ReturnStatus.Failed, Error = string.Join(Environment.NewLine, errors) };
            }

            var response = _projectManagementCommandService.ImportCatsData(new ImportCatsDataRequest
            {
                CatsDcDataImportModel = dcBytes,
                CatsOhDataImportModel = ohBytes,
                FolderId = folderId
            });

            // On success Error stays null. Otherwise the server's Error text is used, and only
            // when it is null are the individual ErrorMessages joined one per line.
            return new ImportResult
            {
                Status = response.Status,
                ProjectId = response.ProjectId,
                Error = response.Status == ReturnStatus.Success
                    ? null
                    : response.Error ?? string.Join(Environment.NewLine, response.ErrorMessages.Select(m => m.ErrorMessage))
            };
        }

        private static bool IsXmlFile(string fileName)
        {
            return !string.IsNullOrWhiteSpace(fileName)
                   && string.Equals(Path.GetExtension(fileName), ".xml", StringComparison.OrdinalIgnoreCase)
                   && System.IO.File.Exists(fileName);
        }

        /// <summary>
        /// Only parse failures are caught here: XmlSerializer wraps bad content in
        /// InvalidOperationException. I/O errors when reading the file still propagate to the
        /// caller.
        /// </summary>
        private static CatsProjectImportModel TryRead(string fileName)
        {
            try
            {
                return Deserialize(System.IO.File.ReadAllBytes(fileName));
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the XML as the server does: no DTDs, no external entities.
        /// </summary>
        private static CatsProjectImportModel Deserialize(byte[] bytes)
        {
            // A new serializer and reader are created on each call, and both streams are disposed
            // once the model has been returned.
            using (var stream = new MemoryStream(bytes))
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null }))
            {
                return (CatsProjectImportModel)new XmlSerializer(typeof(CatsProjectImportModel)).Deserialize(reader);
            }
        }
    }
}
