/*
 * Resolves screen instances either by a generic type argument or by a runtime Type.
 */
using Caliburn.Micro;
using System;

namespace Calretec.ProductSelector.Core.Infrastructure
{
	public interface IViewModelLocator
	{
		IScreen Locate<T>() where T : IScreen;
		IScreen Locate(Type t);
	}
}
