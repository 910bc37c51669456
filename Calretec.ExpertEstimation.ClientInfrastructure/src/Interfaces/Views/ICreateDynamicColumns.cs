/*
 * Lets a view build columns from a dictionary that maps binding references, typed as object, to
 * header text.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.Views
{
    public interface ICreateDynamicColumns
    {
        void CreateColumnsFromBindingsAndHeadings(IDictionary<object, string> columnHeadersByBindingReference);
    }
}
