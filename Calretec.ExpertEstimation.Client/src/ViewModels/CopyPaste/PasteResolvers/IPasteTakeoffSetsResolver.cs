/*
 * Resolves take-off sets from clipboard data for a paste request and returns a bool outcome.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste.PasteResolvers;

public interface IPasteTakeoffSetsResolver: IResolvePasteElements
{
  bool ResolveForPaste(IPasteRequest pasteRequest, TakeOffSetClipboardModel[] takeOffSets);
}
