using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

/// <summary>
/// Checks whether the resource picked for an estimate line is valid; no handler is required.
/// </summary>
public class ValidateSelectedResourceForEstimateLineClientRequest : ScopedClientRequestBase
{
    public ValidateSelectedResourceForEstimateLineClientRequest(Guid lockScope, Guid selectedResourceId) : base(lockScope)
    {
        // Cleared so a scope with no validator does not fail; IsValid is then still false, so
        // callers must tell the two apart.
        MustBeHandled = false;
        SelectedResourceId = selectedResourceId;
    }
    
    /// <summary>
    /// This is the Unique Id generated for the resource that can be used to test if the correct resource is selected. 
    /// Simply put we cannot control what happens when a resource is selected via a drop down.
    /// If a user selects a resource that is inappropriate for the unit of measure, we need to raise an alert and cancel the selection.
    /// </summary>
    public Guid SelectedResourceId { get; private set; }
    
    /// <summary>
    /// False until a handler accepts the resource.
    /// </summary>
    public bool IsValid { get; set; }
    
    /// <summary>
    /// Shown to the user when IsValid is false.
    /// </summary>
    public string ErrorMessage { get; set; }
}
