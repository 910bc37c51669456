using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp
{
    /// <summary>
    /// The article summaries loaded from the online knowledge base.
    /// </summary>
    public class CalretecKnowledgeBaseArticlesModel
    {
        public List<CalretecKnowledgeBaseArticleSummaryModel> ArticleSummaryModels { get; set; } = new List<CalretecKnowledgeBaseArticleSummaryModel>();
    }
}
