using System.Linq;
using System.Reflection;
using Calretec.ExpertEstimation.Client.Modules;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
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
