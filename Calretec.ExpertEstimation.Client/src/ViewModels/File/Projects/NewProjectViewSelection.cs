/*
 * Lists the choices for creating a new project, each with a display name and tooltip supplied
 * through attributes.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.FeatureToggling;
using System.ComponentModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.File.Projects
{
    public enum NewProjectViewSelection
    {
        [Description("Blank Expert Estimation")]
        [ToolTipDescription("Create a new blank Expert Estimation Project.")]
        CreateExpertEstimationProject,

        [Description("Expert Estimation Based On")]
        [ToolTipDescription("Create a new Expert Estimation Project based on another.")]
        CreateExpertEstimationBasedOn,

        /// <summary>
        /// Only this member and ImportXmlFile carry SupportedInEditions, which limits each of them
        /// to one edition; here that edition is Project.
        /// </summary>
        [Description("Blank Expert Project")]
        [ToolTipDescription("Create a new blank Expert Project Project.")]
        [SupportedInEditions(Editions.Project)]
        CreateExpertProjectProject,

        [Description("Import Project")]
        [ToolTipDescription("Create a new Project based on a previously exported Project.")]
        ImportProject,

        /// <summary>
        /// Limited to the UnitCost edition through SupportedInEditions.
        /// </summary>
        [Description("Import XML File")]
        [ToolTipDescription("Create a new blank Expert Estimation Project based on XML Cost Schedule specific input files.")]
        [SupportedInEditions(Editions.UnitCost)]
        ImportXmlFile
    }
}
