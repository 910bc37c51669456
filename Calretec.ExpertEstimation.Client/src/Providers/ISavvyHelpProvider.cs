/*
 * Help provider driven by HelpMeSavvy with a target. It exposes the full help item map and the
 * current item's content, title, related targets and knowledge base articles, each of which may be
 * null.
 */
#nullable enable

using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ISavvyHelpProvider
    {
        void HelpMeSavvy(SavvyHelpTarget target);
        Dictionary<SavvyHelpTarget, ISavvyHelpItem>? HelpItems { get; }
        string? CurrentContent { get; }
        string? CurrentTitle { get; }
        List<RelatedSavvyHelpTarget>? CurrentRelatedTargets { get; }
        ISavvyHelpItem? CurrentHelpItem { get; }
        List<CalretecKnowledgeBaseArticleSummaryModel>? CurrentKnowledgeBaseArticles { get; }
    }
}
