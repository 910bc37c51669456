/*
 * Maps help targets to help items, remembers the item last asked for, and exposes its title,
 * content, related targets and matching knowledge-base articles. A request arriving through the
 * event broker, or a direct HelpMeSavvy call, selects the item. It then asks the broker to show
 * the help view model and announces that the panel data changed, so views reread the Current*
 * properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using Calretec.ExpertEstimation.Client.ViewModels.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

namespace Calretec.ExpertEstimation.Client.Providers;

public class SavvyHelpProvider : ISavvyHelpProvider,
  IHandle<ViewSavvyHelpClientRequest>
{
  private readonly IClientEventBroker _clientEventBroker;
  private readonly IExternalServiceDataProvider<CalretecKnowledgeBaseArticlesModel> _knowledgeBaseArticlesProvider;
  private readonly ISavvyHelpItem _defaultHelpItem;
  private ISavvyHelpItem _currentHelpItem;

  public SavvyHelpProvider(
    IClientEventBroker clientEventBroker,
    IEnumerable<ISavvyHelpItem> helpItems,
    IExternalServiceDataProvider<CalretecKnowledgeBaseArticlesModel> knowledgeBaseArticlesProvider)
  {
    _clientEventBroker = clientEventBroker;
    _knowledgeBaseArticlesProvider = knowledgeBaseArticlesProvider;
    // ToDictionary throws if two injected items share a Target, so each target may appear at most
    // once.
    HelpItems = helpItems.ToDictionary(hi => hi.Target, hi => hi);
    // The default item stays null when no injected item targets DefaultHelp.
    HelpItems.TryGetValue(SavvyHelpTarget.DefaultHelp, out _defaultHelpItem);
    // Article data is requested here so CurrentKnowledgeBaseArticles can filter it later; until
    // IsLoaded is true that property yields an empty list.
    if (!_knowledgeBaseArticlesProvider.IsLoaded)
    {
      _knowledgeBaseArticlesProvider.Load(CancellationToken.None);
    }
  }

  public void HelpMeSavvy(SavvyHelpTarget target)
  {
    // An unknown target sets the current item to null rather than keeping the previous one, so
    // CurrentHelpItem falls back to the default item.
    HelpItems.TryGetValue(target, out _currentHelpItem);
    ShowSavvyHelp();
    // Sent after the view request so listeners read the Current* properties of the newly selected
    // item.
    _clientEventBroker.PublishClientMessage(new SavvyHelpPanelInformationUpdatedClientMessage());
  }

  public string CurrentContent
  {
    get
    {
      return CurrentHelpItem.Content;
    }
  }

  public string CurrentTitle
  {
    get
    {
      return CurrentHelpItem.Title;
    }
  }

  public List<RelatedSavvyHelpTarget> CurrentRelatedTargets
  {
    get
    {
      return CurrentHelpItem.RelatedHelpTargets;
    }
  }

  public ISavvyHelpItem CurrentHelpItem
  {
    get
    {
      return _currentHelpItem ?? _defaultHelpItem;
    }
  }

  public List<CalretecKnowledgeBaseArticleSummaryModel> CurrentKnowledgeBaseArticles
  {
    get
    {
      var keyword = CurrentHelpItem.GetSavvyHelpTargetId().ToString();
      if (!_knowledgeBaseArticlesProvider.IsLoaded)
      {
        return new List<CalretecKnowledgeBaseArticleSummaryModel> ();
      }

      // Keeps articles with a tag equal to the item's id text; string equality here is ordinal and
      // case-sensitive, so an id rendering as "42" matches only the tag "42".
      var articles = _knowledgeBaseArticlesProvider.Data.ArticleSummaryModels.Where(i => i.Tags.Any(t => t == keyword)).ToList ();

      return articles;
    }
  }

  public void Handle(ViewSavvyHelpClientRequest message)
  {
    // Marks the request as handled, then selects and shows the help for its target.
    message.IsHandled = true;
    HelpMeSavvy(message.SavvyHelpTarget);
  }

  public void ShowSavvyHelp()
  {
    _clientEventBroker.PublishClientRequest(new ViewClientRequest(typeof(SavvyHelpViewModel)));
  }

  public Dictionary<SavvyHelpTarget, ISavvyHelpItem> HelpItems { get; private set; }
}
