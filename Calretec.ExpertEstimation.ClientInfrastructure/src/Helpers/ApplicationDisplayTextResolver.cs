/*
 * Builds the application's display text by taking a format string and filling it with the
 * variables from the display variables provider. The format comes from the user's display options
 * and falls back to a built-in one when none is saved. Callers can also supply their own format
 * through ResolveApplicationDisplayTextFromFormat.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Helpers;

public class ApplicationDisplayTextResolver : IApplicationDisplayTextResolver
{
    private readonly IApplicationDisplayVariablesProvider _displayVariablesProvider;
    private readonly IUserSettingsProvider _userSettingsProvider;

    public ApplicationDisplayTextResolver(IApplicationDisplayVariablesProvider displayVariablesProvider, IUserSettingsProvider userSettingsProvider)
    {
        _displayVariablesProvider = displayVariablesProvider;
        _userSettingsProvider = userSettingsProvider;
    }

    public string ResolveKnownApplicationDisplayText()
    {
        var formattedText = GetFormattedText();
        return ResolveApplicationDisplayTextFromFormat(formattedText);
    }

    private string GetFormattedText()
    {
        // Any missing link in the chain (settings, display options or the text itself) gives null,
        // and that null selects the built-in format below.
        var formattedTextSetting = _userSettingsProvider
            .GetSetting<OptionsModel>(s => s.Options)
            ?.DisplayOptions
            ?.FormattedApplicationText;
        
        return formattedTextSetting ?? "{Application} {Edition} ({ProjectName})";
    }

    public string ResolveApplicationDisplayTextFromFormat(string formattedText)
    {
        var availableVariables = _displayVariablesProvider.ResolveAvailableDisplayVariables();
        // The variables are fetched again on every call, so text resolved after a project or
        // licence change picks up the new values.
        return formattedText.ParseFormattedText(availableVariables, key => "{" + key + "}", true);
    }
}
