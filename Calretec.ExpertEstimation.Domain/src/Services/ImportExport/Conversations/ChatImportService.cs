/*
 * Imports chat users and conversations from the encrypted export file in the configured exports
 * folder. ImportChatData reads and decrypts the file through the base class. It then hands the
 * users to the user importer and the conversations to the conversation importer, in that order,
 * and returns their combined success.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public class ChatImportService : ImportExportServiceBase, IImportChatSystemData
{
    public delegate ChatImportService Factory(string exportsPath);

    private readonly IImportUsers _userImporter;
    private readonly IImportConversations _conversationImporter;

    private readonly string _exportsPath;

    public ChatImportService(IImportUsers userImporter, IImportConversations conversationImporter, string exportsPath)
    {
        _userImporter = userImporter;
        _conversationImporter = conversationImporter;
        _exportsPath = exportsPath;
    }

    public bool ImportChatData()
    {
        var exportModel = ReadExportedDataFile(_exportsPath);

        // A missing file is not a failure: ReadExportedDataFile returns null when ChatExport.eedf
        // is absent, and the import reports success with nothing done.
        if (exportModel is null)
        {
            Serilog.Log.Information($"No Chat System data to import");
            return true;
        }

        Serilog.Log.Information($"Importing {exportModel.Users.Users.Length} users and {exportModel.Conversations.Conversations.Length} conversations");

        // Users go first; if their import returns false, the && stops and conversations are not
        // imported.
        return ImportUsers(exportModel) && ImportConversations(exportModel);
    }

    private bool ImportUsers(Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport exportModel)
    {
        return _userImporter.Import(exportModel.Users);
    }

    private bool ImportConversations(Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport exportModel)
    {
        return _conversationImporter.Import(exportModel.Conversations);
    }
}
