using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum
{
    /// <summary>
    /// A ribbon tab an action's group is shown on when the group itself names no page;
    /// RibbonPage gives the page of each tab.
    /// </summary>
    public enum RibbonTab
    {
        [RibbonPage(RibbonPage.ProjectItemNotes)] NotesTab
    }
}
