/*
 * Sets the units dropdown to rate mode, so that items are built as rate actions and layouts are
 * read from and written to the unit-rate selection.
 */
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;
using Calretec.InterApp.UsageReporting;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    public abstract class UnitsParentRateActionBase : UnitsParentActionBase
    {
        protected UnitsParentRateActionBase(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider, IUsageLog usageLog, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, UnitsAction.Factory unitsActionFactory, ILifetimeReference lifetimeReference, ILifetimeTracker lifetimeTracker) : base(
            clientEventBroker, unitsProvider, usageLog, securityProvider, productEditionProvider, unitsActionFactory, lifetimeReference, lifetimeTracker)
        {
            // Set in the constructor, so the mode holds before any message can trigger a load or
            // restore.
            IsRate = true;
        }
    }

}
