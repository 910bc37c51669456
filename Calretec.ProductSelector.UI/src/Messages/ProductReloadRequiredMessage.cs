/*
 * Empty message type carrying no data; only its type signals it.
 */
namespace Calretec.ProductSelector.UI.Messages
{
    public class ProductReloadRequiredMessage
    {
    }
}
