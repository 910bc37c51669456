using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Features.Metadata;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.ComponentFactories;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// The entries of the File (backstage) menu: a button for each screen whose
    /// [RibbonActivateView] names no ribbon location (Open, New ...), opening it through its
    /// ActivateViewCommand, and a button for each ribbon command without a ribbon location
    /// (Close Project, Exit ...). Each keeps its attribute's or command's sort order and
    /// ShowInMenu; GlobalRibbonBuilder orders them and drops those not shown in the menu.
    /// </summary>
    public class FileMenuRibbonMenuItemGenerationStrategy : IRibbonMenuItemGenerationStrategy
    {
        private readonly Meta<Lazy<ViewModel>, IViewModelMetadata>[] _viewModelMetadatas;
        private readonly IEnumerable<IRibbonCommand> _ribbonCommands;
        private readonly ILifetimeScope _lifetimeScope;

        public FileMenuRibbonMenuItemGenerationStrategy(Meta<Lazy<ViewModel>, IViewModelMetadata>[] viewModelMetadatas,
            IEnumerable<IRibbonCommand> ribbonCommands, ILifetimeScope lifetimeScope)
        {
            _viewModelMetadatas = viewModelMetadatas;
            _ribbonCommands = ribbonCommands;
            _lifetimeScope = lifetimeScope;
        }

        public IEnumerable<RibbonMenuItemDefinition> GetRibbonMenuItemDefinitions()
        {
            foreach (var viewModelType in _viewModelMetadatas.Select(m => m.Metadata.ViewModelType).Distinct())
            {
                var attribute = viewModelType.GetCustomAttribute<RibbonActivateViewAttribute>(false);
                if (attribute == null || attribute.RibbonLocation != null)
                {
                    continue;
                }

                // The command opens the screen as a tab (reusing a single-instance one). The
                // client ships no menu icons, so the buttons have no glyph.
                var command = (IActivateViewCommand)_lifetimeScope.Resolve(typeof(ActivateViewCommand<>).MakeGenericType(viewModelType));
                command.RequiresProject = attribute.RequiresProject;
                command.ToolTip = attribute.ToolTip;
                var item = BackstageButtonItemFactory.Create(command, command, attribute.Name, attribute.KeyTip ?? string.Empty,
                    null, attribute.ToolTip ?? string.Empty);
                yield return new RibbonMenuItemDefinition(attribute.SortOrder, item, attribute.ToolTip, attribute.ShowInMenu);
            }

            foreach (var command in _ribbonCommands.Where(c => c.RibbonLocation == null))
            {
                var item = BackstageButtonItemFactory.Create(command, command, command.Name, command.KeyTip ?? string.Empty,
                    null, command.ToolTip ?? string.Empty);
                yield return new RibbonMenuItemDefinition(command.SortOrder, item, command.ToolTip, command.ShowInMenu);
            }
        }
    }
}
