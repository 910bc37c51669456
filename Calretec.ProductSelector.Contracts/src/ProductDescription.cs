/*
 * Serializable description of a product: its name, raw icon bytes and the components it contains.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Calretec.ProductSelector.Contracts
{
    [DataContract]
    public class ProductDescription
    {
        /// <summary>
        /// A newly constructed instance has an empty component list rather than null.
        /// </summary>
        public ProductDescription()
        {
            Components = new List<ComponentDescription>();
        }

        [DataMember] public string Name { get; set; }
        [DataMember] public byte[] Icon { get; set; }
        [DataMember] public IEnumerable<ComponentDescription> Components { get; set; }
    }
}
