using System.ComponentModel;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
    /// <summary>
    /// Indicates the implementing type has items that are of a specific interface
    /// </summary>
    /// <typeparam name="TItem">The interface thatall items will implement</typeparam>
    public interface IHaveChildItems<TItem> where TItem : INotifyPropertyChanged
    {
        /// <summary>
        /// The items in the child collection
        /// </summary>
        BindableCollectionEx<TItem> Items { get; }
    }
}
