/*
 * Contract for three service URLs, an extranet override setter and an initialisation step.
 */
namespace Calretec.ProductSelector.Core.Engine;

public interface IApplicationConfiguration
{
    string ExtranetUrl { get; }

    string ExtranetWebApiUrl { get; }

    string ServicesUrl { get; }

    void SetExtranetOverride(string extranetUrl);

    void Initialise();
}
