/*
 * Shared file handling for the chat export and import services. On export, the ChatExport model is
 * serialized to JSON with Newtonsoft, encoded as UTF-8 and passed through the Encrypt extension;
 * reading reverses these steps with Decrypt. ArchiveDatabase moves the chat database into an
 * archive folder.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Calretec.ExpertEstimation.ImportExport.Model.Conversation;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Extensions;
using Serilog;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public abstract class ImportExportServiceBase : ChatImportExportServiceBase
{
    /// <summary>
    /// Name of the chat export file: WriteExportDataFile builds it from the model type.
    /// </summary>
    public const string ExportFileName = $"{nameof(ChatExport)}.eedf";

    protected bool WriteExportDataFile(Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport dataModel, string exportsPath)
    {
        // The name comes from the runtime type, so a ChatExport instance gives ChatExport.eedf,
        // the same name that ExportFileName and ReadExportedDataFile use.
        var fileName = $"{dataModel.GetType().Name}.eedf";

        var json = JsonConvert.SerializeObject(dataModel);
        var jsonByteArray = Encoding.UTF8.GetBytes(json);

        jsonByteArray = jsonByteArray.Encrypt();

        File.WriteAllBytes(Path.Combine(exportsPath, fileName), jsonByteArray);

        // Success is judged only by the file existing after the write; WriteAllBytes replaces any
        // earlier export.
        return File.Exists(Path.Combine(exportsPath, fileName));
    }

    protected Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport ReadExportedDataFile(string exportsPath)
    {
        const string fileName = $"{nameof(ChatExport)}.eedf";

        if (!File.Exists(Path.Combine(exportsPath, fileName)))
        {
            return null;
        }

        var fileContents = File.ReadAllBytes(Path.Combine(exportsPath, fileName));

        fileContents = fileContents.Decrypt();

        return JsonConvert.DeserializeObject<global::Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport>(Encoding.UTF8.GetString(fileContents));
    }

    protected bool ArchiveDatabase(string archivePath, string dbPath)
    {
        if (!File.Exists(dbPath))
        {
            Log.Error("[IESB]: Database path for Chat System Archive was not valid.");
            return false;
        }

        if (!Directory.Exists(archivePath))
        {
            Directory.CreateDirectory(archivePath);
        }

        // Copying before deleting leaves the database in place if the copy fails. Because the
        // overwrite flag is not set, an existing ChatData.db in the archive folder makes File.Copy
        // throw.
        File.Copy(dbPath, Path.Combine(archivePath, "ChatData.db"));
        File.Delete(dbPath);

        return true;
    }
}
