/*
 * Turns a global define into token metadata flagged as a define: the name gains a leading '#', the
 * description goes through LimitWithElipsis(100), and it carries an empty signature and parameter
 * collection.
 */
using System.Collections.ObjectModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.GlobalDefines;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

public class DefineTokenMetadataViewModel : TokenMetadataViewModel
{
    public DefineTokenMetadataViewModel(IGlobalDefineDataModel model)
    {
        Description = model.Description.LimitWithElipsis(100);
        // Example: a define named X appears as #X.
        Name = "#" + model.Name;
        Value = model.Value;
        DefineType = DefineType.SystemTokenMacroDefinition;
        IsDefine = true;
        Signature = new SignatureViewModel();
        Parameters = new Collection<ParameterViewModel>();
    }

    public delegate DefineTokenMetadataViewModel GlobalDefineFactory(IGlobalDefineDataModel model);
}
