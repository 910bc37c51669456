/*
 * Resolves referenced global defines from clipboard data for a paste request and returns a bool
 * outcome.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste.PasteResolvers;

public interface IPastedGlobalDefinesResolver: IResolvePasteElements
{
  bool ResolveForPaste(IPasteRequest pasteRequest, ReferencedDefineClipboardModel[] referencedDefines);
}
