/*
 * Exports the whole chat system to one encrypted file and can then move the chat database aside.
 * ExportChatSystem fills a ChatExport with users from the user exporter and conversations from the
 * conversation exporter, and logs their counts. It then writes the file through the base class. It
 * archives the database only when asked to and only when the write succeeded.
 */
using Calretec.ExpertEstimation.Domain.Services.Query;

namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public class ChatExportService : ImportExportServiceBase, IExportChatSystemData
{
    /// <summary>
    /// Factory signature carrying only the three paths; the two exporters are the constructor's
    /// remaining arguments.
    /// </summary>
    public delegate ChatExportService Factory(string dbPath, string exportsPath, string archivePath);

    private readonly IExportUsers _userExportService;
    private readonly IExportConversations _conversationExportService;

    private readonly string _dbPath;
    private readonly string _exportsPath;
    private readonly string _archivePath;


    public ChatExportService(IExportUsers userExportService, IExportConversations conversationExportService,
        string dbPath, string exportsPath, string archivePath)
    {
        _userExportService = userExportService;
        _conversationExportService = conversationExportService;

        _dbPath = dbPath;
        _exportsPath = exportsPath;
        _archivePath = archivePath;
    }

    public bool ExportChatSystem(bool archive = false)
    {
        var exportModel = new global::Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport();

        ExportUsers(exportModel);
        ExportConversations(exportModel);

        Serilog.Log.Information($"Exporting {exportModel.Users.Users.Length} users and {exportModel.Conversations.Conversations.Length} conversations");

        var exportResult = WriteExportDataFile(exportModel, _exportsPath);

        if (!archive)
        {
            return exportResult;
        }

        // The && short-circuits: if the export file is not found after writing, ArchiveDatabase is
        // never called, so the database is neither copied nor deleted.
        return exportResult && ArchiveDatabase(_archivePath, _dbPath);
    }

    private void ExportUsers(Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport exportModel)
    {
        exportModel.Users = _userExportService.Export();
    }

    private void ExportConversations(Calretec.ExpertEstimation.ImportExport.Model.Conversation.ChatExport exportModel)
    {
        exportModel.Conversations = _conversationExportService.Export();
    }
}
