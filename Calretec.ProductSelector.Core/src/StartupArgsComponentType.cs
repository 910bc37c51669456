/*
 * Component choice carried in startup arguments: server, shell or all.
 */
namespace Calretec.ProductSelector.Core;

public enum StartupArgsComponentType
{
    Server,
    Shell,
    All
}
