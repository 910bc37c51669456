/*
 * Update strategy for a carbon profile's Name field. The shared base builds and runs the update
 * and undo requests; this class only chooses the undo value.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Client.Features.Update;
using Calretec.ExpertEstimation.Enums.Fields;
using Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CarbonProfiles.UpdateStrategies;

[UpdateStrategy(CarbonProfileField.Name)]
public sealed class UpdateNameField : UpdateProfileFieldBase
{
    public UpdateNameField(IClientEventBroker clientEventBroker, UpdateCarbonProfileFieldOperation.Factory updateOperationFactory)
        : base(clientEventBroker, updateOperationFactory)
    {
    }

    /// <summary>
    /// With no caller-supplied old values, undo restores the item's current name.
    /// </summary>
    protected override object GetOldValue(CarbonProfileItemViewModel[] items, object[] oldValues, int index)
    {
        return oldValues == null ? items[index].Name : oldValues[index];
    }
}
