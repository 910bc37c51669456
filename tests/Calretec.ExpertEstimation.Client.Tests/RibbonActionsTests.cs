using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports;
using Xunit;

namespace Calretec.ExpertEstimation.Client.Tests
{
    /// <summary>
    /// The ribbon is built from the actions ActionsModule registers as ribbon actions; an action
    /// that names the screen owning it ([RibbonOwnerViewId]) but is not among them is on no ribbon.
    /// </summary>
    public class RibbonActionsTests
    {
        /// <summary>
        /// ActionsModule registers, from the client assembly, every concrete IRibbonAction as a ribbon
        /// action (its assembly scan meets WPF types Mono can't load, so its rule is applied to the
        /// types Mono loads). 007 has no module that registers its actions.
        /// </summary>
        [Fact]
        public void Every_action_a_screen_owns_is_registered_as_a_ribbon_action()
        {
            var client = typeof(ActionsModule).Assembly;
            var owned = new[] { client, typeof(ActionBase).Assembly }
                .SelectMany(ClientContainer.LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && OwnedByAScreen(t))
                .ToList();

            var unregistered = owned.Where(t => t.Assembly != client || !t.GetInterfaces().Contains(typeof(IRibbonAction))).Select(t => t.FullName);

            Assert.True(owned.Count > 400, owned.Count.ToString());
            Assert.Empty(unregistered);
        }

        /// <summary>
        /// The ribbon puts a group on the tab of its page ([RibbonPage] on the RibbonGroup member, as
        /// ActionsModule reads it): a group that an action of a screen (its [RibbonOwnerViewId] is a
        /// screen's [ViewId]) stands in has a page, not the "Unknown" tab.
        /// </summary>
        [Fact]
        public void Every_group_of_a_screens_actions_names_a_page()
        {
            var types = new[] { typeof(ActionsModule).Assembly, typeof(ActionBase).Assembly, typeof(ReportsModule).Assembly }
                .SelectMany(ClientContainer.LoadableTypes)
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .ToList();
            var screens = types.Select(t => Attribute<ViewIdAttribute>(t)?.ViewId).Where(id => id != null).ToList();
            var groups = types
                .Where(t => screens.Contains(Attribute<RibbonOwnerViewIdAttribute>(t)?.OwnerViewId))
                .Select(t => Attribute<RibbonGroupAttribute>(t)?.RibbonGroup)
                .Where(g => g != null)
                .Distinct()
                .ToList();

            Assert.True(groups.Count > 200, groups.Count.ToString());
            Assert.Empty(groups.Where(g => g.Value.GetAttribute<RibbonPageAttribute>().RibbonPage == RibbonPage.Unknown));
        }

        /// <summary>
        /// The resource groups' defines screen shows Add Define in the group of Remove Define.
        /// </summary>
        [Fact]
        public void Group_resource_add_define_stands_beside_remove_define()
        {
            Assert.Equal(Attribute<RibbonGroupAttribute>(typeof(ViewModels.ManagedDefines.Actions.GroupResource.RemoveDefineAction)).RibbonGroup,
                Attribute<RibbonGroupAttribute>(typeof(ViewModels.ManagedDefines.Actions.GroupResource.AddDefineAction)).RibbonGroup);
        }

        private static T Attribute<T>(System.Type type) where T : System.Attribute
        {
            try
            {
                return type.GetCustomAttribute<T>();
            }
            catch (System.TypeLoadException)
            {
                return null;
            }
        }

        /// <summary>
        /// A type whose attributes Mono can't read (a base with WPF members) is left out.
        /// </summary>
        private static bool OwnedByAScreen(System.Type type)
        {
            try
            {
                return type.GetCustomAttribute<RibbonOwnerViewIdAttribute>() != null;
            }
            catch (System.TypeLoadException)
            {
                return false;
            }
        }
    }
}
