/*
 * Registers actions from this assembly with Autofac by scanning it three times. Two scans expose
 * concrete, non-generic ScopedActionBase and ActionBase types under their own class. The third
 * exposes every concrete IRibbonAction together with a metadata dictionary built from its
 * attributes. A type matching several scans gets one registration per scan. Every registration is
 * per dependency, so each resolve creates a new action.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.ContextMenu;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Shortcuts;
using Calretec.ExpertEstimation.Enums;
using Module = Autofac.Module;

namespace Calretec.ExpertEstimation.Client.Modules
{
    /// <summary>
    /// Registers the client's ribbon actions as the report module registers its own: every action
    /// as itself, and every concrete IRibbonAction with the ribbon metadata read from its
    /// attributes (caption, glyph, group and its page and category, owner view, parent action,
    /// order, key tip, shortcut, context menu and visibility), which the ribbon builds its tabs from.
    /// </summary>
    public class ActionsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Only this assembly is scanned, so action classes defined in other assemblies are not
            // registered here.
            var assembly = typeof(ActionsModule).Assembly;

            // Abstract and open generic types are skipped because the container cannot create
            // them. Consumers must ask for the concrete class.
            builder.RegisterAssemblyTypes(assembly)
                .Where(t => t.IsAssignableTo<ScopedActionBase>() && !t.IsAbstract && !t.IsGenericType).AsSelf()
                .InstancePerDependency();

            builder.RegisterAssemblyTypes(assembly)
                .Where(t => t.IsAssignableTo<ActionBase>() && !t.IsAbstract && !t.IsGenericType).AsSelf()
                .InstancePerDependency();

            // Autofac calls GetMetadataForRibbonAction once per matching type when registrations
            // are built, not on each resolve. Consumers pick a ribbon action by that dictionary.
            builder.RegisterAssemblyTypes(assembly)
                .Where(t => !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition && t.IsAssignableTo<IRibbonAction>())
                .WithMetadata(GetMetadataForRibbonAction)
                .As<IRibbonAction>()
                .InstancePerDependency();
        }

        /// <summary>
        /// Every key is always present; missing attributes give empty strings, zero enums, an empty
        /// Guid or false, except ParentRibbonAction, which stays null.
        /// </summary>
        private static IEnumerable<KeyValuePair<string, object>> GetMetadataForRibbonAction(System.Type type)
        {
            var actionAttribute = type.GetCustomAttribute<RibbonGroupAttribute>();
            var captionAttribute = type.GetCustomAttribute<RibbonCaptionAttribute>();
            var glyphAttribute = type.GetCustomAttribute<RibbonGlyphAttribute>();
            // Page and category come from attributes on the group value itself, not on the action
            // type. An action with no RibbonGroupAttribute therefore gets 0 for Group, Page,
            // Category and Order.
            var ribbonPageAttribute = actionAttribute?.RibbonGroup.GetAttribute<RibbonPageAttribute>();
            var ribbonCategoryAttribute = ribbonPageAttribute?.RibbonPage.GetAttribute<RibbonCategoryAttribute>();
            var ownerViewIdAttribute = type.GetCustomAttribute<RibbonOwnerViewIdAttribute>();
            var parentActionAttribute = type.GetCustomAttribute<RibbonItemParentAttribute>();
            var keyTipAttribute = type.GetCustomAttribute<RibbonKeyTipAttribute>();
            var isDynamicRibbonAction = type.GetCustomAttribute<IsDynamicRibbonActionAttribute>();
            // Only the shortcut with the lowest Order is exposed. With shortcuts of Order 2 and
            // Order 1, the Order 1 shortcut's ToString becomes the Shortcut value.
            var shortcutAttributes = type.GetCustomAttributes<ShortcutAttribute>().OrderBy(s => s.Order);
            // AppearsOnContextMenu depends only on whether this attribute is present.
            // OnlyAppearsOnContextMenu can be true only when it is present.
            var contextMenuAttribute = type.GetCustomAttribute<AppearsOnContextMenuAttribute>();
            var invisibleActionAttribute = type.GetCustomAttribute<InvisibleActionAttribute>();
            var forTestingOnlyAttribute = type.GetCustomAttribute<RibbonForTestingOnlyAttribute>();

            // Consumers read these values by key name, so renaming a key hides that value from
            // them. IconSizes falls back to IconSize.Small rather than to zero.
            return new Dictionary<string, object>
            {
                { "Caption", captionAttribute?.Caption ?? string.Empty },
                { "Glyph", glyphAttribute?.GlyphName ?? string.Empty },
                { "Group", actionAttribute?.RibbonGroup ?? 0 },
                { "Page", ribbonPageAttribute?.RibbonPage ?? 0 },
                { "Category", ribbonCategoryAttribute?.RibbonCategory ?? 0 },
                { "Owner", ownerViewIdAttribute?.OwnerViewId ?? System.Guid.Empty },
                { "ParentRibbonAction", parentActionAttribute?.ParentAction },
                { "Order", actionAttribute?.Order ?? 0 },
                { "KeyTip", keyTipAttribute?.KeyTip ?? string.Empty },
                { "IsDynamicRibbonAction", isDynamicRibbonAction != null },
                { "Shortcut", shortcutAttributes.FirstOrDefault()?.ToString() ?? string.Empty },
                { "IconSizes", glyphAttribute?.IconSizes ?? ClientInfrastructure.Content.IconSize.Small },
                { "AppearsOnContextMenu", contextMenuAttribute != null },
                { "OnlyAppearsOnContextMenu", contextMenuAttribute?.OnlyOnContextMenu ?? false },
                { "InvisibleAction", invisibleActionAttribute != null },
                { "ForTestingOnly", forTestingOnlyAttribute != null }
            };
        }
    }
}
