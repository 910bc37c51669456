/*
 * General-purpose product selector exception that carries only a message.
 */
namespace Calretec.ProductSelector.UI.Engine
{
    using System;

    [Serializable]
    public class ProductSelectorGeneralException : Exception
    {
        public ProductSelectorGeneralException(string message)
            : base(message)
        {
        }
    }
}
