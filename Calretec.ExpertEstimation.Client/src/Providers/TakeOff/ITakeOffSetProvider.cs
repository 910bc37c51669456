/*
 * Declares the take-off set provider. It supplies bindable lists of sets and of one set's
 * attributes, clipboard models looked up by reference name, info for a single define, and the line
 * DTOs of a set. It also runs a check over defines grouped by take-off set id.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffAttributes;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets;
using Calretec.ExpertEstimation.WebServices.TakeOff;

namespace Calretec.ExpertEstimation.Client.Providers.TakeOff;

public interface ITakeOffSetProvider : IProjectModelDataProvider
{
  BindableCollectionEx<TakeOffSetItemViewModel> GetTakeOffSets();
  BindableCollectionEx<TakeOffAttributeViewModel> GetTakeOffAttributes(Guid takeOffId);
  Guid GetTakeOffAttributesLockId(Guid takeOffId);

  /// <summary>
  /// A caller that omits ignoreCase passes false.
  /// </summary>
  TakeOffSetClipboardModel[] GetClipboardModelForReferenceNames(
    IEnumerable<string> referenceNames,
    bool ignoreCase = false);

  TakeOffInfoModel GetTakeOffInfo(string define);
  IReadOnlyCollection<TakeOffLineDto> GetTakeOffLines(Guid takeOffSetId);
  string[] AreDefinesInUse(Dictionary<Guid, string[]> definesByTakeOffSetId);
}
