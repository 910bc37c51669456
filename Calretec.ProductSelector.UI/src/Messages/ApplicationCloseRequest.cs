/*
 * Empty message type with no data; its type alone carries the meaning.
 */
namespace Calretec.ProductSelector.UI.Messages
{
    public class ApplicationCloseRequest
    {
    }
}
