using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;

namespace Calretec.ExpertEstimation.Client.Infrastructure.Actions
{
    /// <summary>
    /// Ribbon element of an action made at run time (not registered with ribbon attributes),
    /// e.g. one check item per unit or carbon factor; the creator sets caption, action and order.
    /// </summary>
    public class GenericRibbonElementContext : RibbonActionContextElement
    {
        public GenericRibbonElementContext(IconSize iconSize)
            : base(0, null, string.Empty, string.Empty, string.Empty, iconSize)
        {
        }
    }
}
