/*
 * Defines the help entry for the project properties window as one ISavvyHelpItem. Target,
 * ElementType and Area are fixed values that identify the entry. Content and Title give the text
 * that is shown, RelatedHelpTargets links the entry to six property pages, and HelpFilePage names
 * the help file page. Every member is built from constants, so an instance holds no state and any
 * number of instances behave the same.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.SavvyHelp.HelpItems.ProjectProperties
{
    public class ProjectPropertiesWindowSavvyHelpItem : ISavvyHelpItem
    {
        public string Content
        {
            get { return ProjectPropertiesSavvyDescriptions.Window; }
        }
        public SavvyHelpTarget Target => SavvyHelpTarget.ProjectPropertiesWindow;
        public SavvyHelpElementType ElementType => SavvyHelpElementType.Window;
        public SavvyHelpArea Area => SavvyHelpArea.ProjectProperties;
        public string Title
        {
            // Joins the descriptions of Target and ElementType, so renaming either enum
            // description changes this title; descriptions "A" and "B" give "A B:".
            get { return "{0} {1}:".FormatWith(Target.GetDescription(), ElementType.GetDescription()); }
        }
        public List<RelatedSavvyHelpTarget> RelatedHelpTargets
        {
            get
            {
                // A new list is built and wrapped on every get, so a caller that edits the result
                // does not change what the next caller receives.
                return new List<SavvyHelpTarget>()
                {
                    SavvyHelpTarget.ProjectPropertiesDetailsPage,
                    SavvyHelpTarget.ProjectPropertiesLinkedProjectsPage,
                    SavvyHelpTarget.ProjectPropertiesCurrencyPage,
                    SavvyHelpTarget.ProjectPropertiesSpreadingPage,
                    SavvyHelpTarget.ProjectPropertiesSchedulesPage,
                    SavvyHelpTarget.ProjectPropertiesDisplayPage
                }.Select(t => new RelatedSavvyHelpTarget(t)).ToList();
            }
        }
        public string HelpFilePage { get; } = "Project_Properties_Window.htm";
    }
}
