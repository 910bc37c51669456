/*
 * Resolves pasted resources for a paste request. It is given the global defines and take-off sets
 * already resolved, the resource names used in the paste data, and the source resource and
 * resource template schedules, and it returns a bool outcome.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Interfaces;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Client.ViewModels.CopyPaste.PasteResolvers;

public interface IPastedResourcesResolver: IResolvePasteElements
{
  bool ResolveForPaste(
    IPasteRequest pasteRequest,
    ICollection<GlobalDefinePasteRequestDto> resolvedGlobalDefines,
    ICollection<TakeOffSetPasteRequest> resolvedTakeOffSets,
    ICollection<string> usedResourcesInPasteData,
    ICollection<ResourceClipboardModel> pasteSourceResourceSchedule,
    ICollection<ResourceTemplateClipboardModel> pasteSourceResourceTemplateSchedule
  );
}
