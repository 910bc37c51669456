#region

using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Spread.SpreadGroups.Allocations;

#endregion

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination.Actions
{
  /// <summary>
  /// Класс, определяющий элемент интерфейса "Копировать" в/в номинаций
  /// </summary>
  [RibbonOwnerViewId("DD54BBF1-5C8A-41B8-8A04-7EF48A5624BA")]
  [RibbonGroup(RibbonGroup.CopyPasteNominationSpread, 0)]
  [Privilege(typeof(CopyPrivilege))]
  public class CopyAction : CopyActionBase<SpreadGroupNominationItemViewModel, SpreadGroupNominationClipboardModel>
  {
    #region Ctor

    /// <summary>
    /// Создает экземпляр класса <see cref="CopyAction"/>
    /// </summary>
    public CopyAction(
      IClientEventBroker clientEventBroker,
      IClipboardContext<SpreadGroupNominationItemViewModel, SpreadGroupNominationClipboardModel> clipboardContext,
      ISecurityProvider securityProvider,
      IProductEditionProvider productEditionProvider)
      : base(
        clientEventBroker,
        clipboardContext,
        securityProvider,
        productEditionProvider)
    {
    }

    #endregion Ctor
  }
}
