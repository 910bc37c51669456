/*
 * Component kinds an IInstallEngine reports as its InstallationType: shell or server.
 */
namespace Calretec.ProductSelector.Core.Enums;

public enum InstallComponentType
{
    Shell = 0,
    Server
}
