/*
 * Opens a knowledge base article's URL through the operating system shell, so the system's default
 * handler for the link shows it. CanExecute accepts only an article model whose Url is a
 * well-formed absolute URI, and Execute repeats that check before starting the process.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp
{
    /// <summary>
    /// Opens a knowledge base article listed in the Savvy help panel (the parameter, a
    /// CalretecKnowledgeBaseArticleSummaryModel) in the user's web browser.
    /// </summary>
    public class OpenKnowledgeBaseArticleForSavvyCommand : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) =>
            parameter is CalretecKnowledgeBaseArticleSummaryModel article && Uri.IsWellFormedUriString(article.Url, UriKind.Absolute);

        public void Execute(object parameter)
        {
            if (!CanExecute(parameter))
            {
                return;
            }

            var article = (CalretecKnowledgeBaseArticleSummaryModel)parameter;
            try
            {
                // UseShellExecute lets a URL be started like a document, and a failure to launch
                // is logged, not thrown.
                Process.Start(new ProcessStartInfo(article.Url) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                Log.Error(e, "Could not open the knowledge base article {ArticleUrl}", article.Url);
            }
        }
    }
}
