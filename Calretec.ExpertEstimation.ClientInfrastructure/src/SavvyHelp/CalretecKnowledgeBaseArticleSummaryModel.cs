using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp
{
    /// <summary>
    /// One article of the online knowledge base; its tags hold the Savvy help target ids it
    /// belongs to.
    /// </summary>
    public class CalretecKnowledgeBaseArticleSummaryModel
    {
        public string Title { get; set; }

        public string Url { get; set; }

        public List<string> Tags { get; set; } = new List<string>();
    }
}
