/*
 * Defines the project-properties ribbon button that starts editing; all behaviour comes from
 * EditActionBase. The attributes set its caption, tooltip, glyph and key tip, tie it to the
 * edit-project-properties privilege, place it first in the FormatProperties group, and give it the
 * same owner view id as the lock, password and save actions.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Projects;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectProperties.Actions
{
    [RibbonCaption("Edit")]
    [Privilege(typeof(EditProjectPropertiesPrivilege))]
    [RibbonToolTip("Edit this project's properties.")]
    [RibbonGlyph("Edit")]
    [RibbonGroup(RibbonGroup.FormatProperties, 0)]
    [RibbonOwnerViewId("3BF6A615-B6B4-4381-A73E-3C5865C12D3D")]
    [RibbonKeyTip("E")]
    public class EditAction : EditActionBase, IButtonAction
    {
        /// <summary>
        /// Passes every dependency unchanged to EditActionBase; this class keeps no state of its
        /// own.
        /// </summary>
        public EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
