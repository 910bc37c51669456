/*
 * Empty abstract root that the chat import and export services derive from.
 */
namespace Calretec.ExpertEstimation.Domain.Services.ImportExport.Conversations;

public abstract class ChatImportExportServiceBase
{
    protected ChatImportExportServiceBase()
    {
    }
}
