using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels
{
	/// <summary>
	/// Indicates the implementing class supports a tabbed pane style interface defining the tabs as an enum type of <typeparamref name="TSectionEnum"/>
	/// </summary>
	/// <typeparam name="TSectionEnum">enum type defining the tabs of the context instance</typeparam>
	/// <typeparam name="TChildViewModelInterface"></typeparam>
	public interface IHavePages<TSectionEnum, out TChildViewModelInterface> : IHavePages where TSectionEnum : struct, IConvertible where TChildViewModelInterface : IAmAChildPage
	{
		/// <summary>
		/// Sets the currently selected page based upon the specified <typeparamref name="TSectionEnum"></typeparamref>
		/// </summary>
		TSectionEnum Selection { get; set; }

		/// <summary>
		/// The currently selected page
		/// </summary>
		TChildViewModelInterface SelectedViewModel { get; }

		/// <summary>
		/// The currently selected pages header text
		/// </summary>
		string HeaderText { get; }
	}
}
