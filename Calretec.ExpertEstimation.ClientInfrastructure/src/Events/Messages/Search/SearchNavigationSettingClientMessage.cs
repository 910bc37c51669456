/*
 * Client message carrying a single setting flag, SearchNavigationNewWindow, set in the constructor
 * and publicly writable afterwards.
 */
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Search
{
    public class SearchNavigationSettingClientMessage : ClientMessageBase
    {
        public SearchNavigationSettingClientMessage(bool searchNavigationNewWindow)
        {
            SearchNavigationNewWindow = searchNavigationNewWindow;
        }

        public bool SearchNavigationNewWindow { get; set; }
    }
}
