/*
 * Stacks several GlobalVariables stores into a single lookup scope for expression evaluation.
 * TryGet searches local, managed, question, matrix attribute, matrix, take-off, then global. The
 * first match therefore hides any same-named variable in later stores, and the found Variable is
 * stamped with the type of store it came from. Optional stores may be null and are skipped. The
 * local store is created fresh for each instance. The matrix attribute members read from or update
 * only attributes that already exist.
 */
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;
using System;

namespace Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions
{
	public class Variables
	{
		private readonly GlobalVariables _globalVariables;
		private readonly GlobalVariables _takeOffVariables;
		private readonly GlobalVariables _matrixVariables;
		private readonly GlobalVariables _matrixAttributes;
		private readonly GlobalVariables _localContextVariables;
		private readonly GlobalVariables _questionVariables;
		private readonly GlobalVariables _managedVariables;

		public Variables(
			GlobalVariables globalVariables,
			GlobalVariables matrixVariables = null,
			GlobalVariables matrixAttributes = null,
			GlobalVariables takeOffVariables = null,
			GlobalVariables questionVariables = null,
			GlobalVariables managedVariables = null
		)
		{
			_globalVariables = globalVariables;
			_matrixVariables = matrixVariables;
			_matrixAttributes = matrixAttributes;
			_takeOffVariables = takeOffVariables;
			// Only this store is created here, not passed in, so it is never null and is owned by
			// this instance alone.
			_localContextVariables = new GlobalVariables();
			_questionVariables = questionVariables;
			_managedVariables = managedVariables;
		}

		public GlobalVariables GlobalVariables => _globalVariables;

		public GlobalVariables TakeOffVariables => this._takeOffVariables;

		public GlobalVariables MatrixVariables => this._matrixVariables;

		public GlobalVariables MatrixAttributes => this._matrixAttributes;
		public GlobalVariables QuestionVariables => this._questionVariables;

		public GlobalVariables ManagedVariables => _managedVariables;

		public GlobalVariables LocalContentVariables => _localContextVariables;

		public bool TryGet(string name, out Variable value)
		{
			if (_localContextVariables != null && _localContextVariables.TryGet(name, out value))
			{
				// VariableType is written on the stored Variable object itself. The mark stays on
				// it until a later lookup finds the same object and writes it again.
				value.VariableType = Enums.DefinedValueType.LocalDefine;
				return true;
			}
			if (_managedVariables != null && _managedVariables.TryGet(name, out value))
			{
				value.VariableType = Enums.DefinedValueType.ManagedDefine;
				return true;
			}
			if (_questionVariables != null && _questionVariables.TryGet(name, out value))
			{
				value.VariableType = Enums.DefinedValueType.QuestionDefine;
				return true;
			}
			if (_matrixAttributes != null && _matrixAttributes.TryGet(name, out value))
			{
				value.VariableType = Enums.DefinedValueType.MatrixAttribute;
				return true;
			}
			if (_matrixVariables != null && _matrixVariables.TryGet(name, out value))
			{
				value.VariableType = Enums.DefinedValueType.MatrixDefine;
				return true;
			}
			if (_takeOffVariables != null && _takeOffVariables.TryGet(name, out value))
			{
				value.VariableType = Enums.DefinedValueType.TakeOffDefine;
				return true;
			}
			// Unlike the other stores, the global store is not null-checked. It must be non-null
			// for any lookup that misses every earlier store.
			if (GlobalVariables.TryGet(name, out value))
			{
				value.VariableType = Enums.DefinedValueType.GlobalDefine;
				return true;
			}

			return false;
		}

		/// <summary>
		/// This always uses the line-number overload. It throws if the local store already holds a
		/// non-local entry under that name.
		/// </summary>
		public void SetLocalContextVariable(string name, decimal value, string description, int lineNumber) =>
			_localContextVariables.SetValue(name, value, description, lineNumber);

		public void SetMatrixAttributeValue(string name, decimal value)
		{
			Guard.AgainstNullOrEmpty(name, nameof(name));
			// An attribute must already exist, so this method cannot create one. _matrixAttributes
			// must also have been supplied to the constructor.
			if (!_matrixAttributes.TryGet(name, out var variable))
			{
				throw new ExpertEstimationException("Matrix Attribute {0} does not exist.".FormatWith(name));
			}
			// The three-argument overload also sets the Description of an existing GlobalVariable
			// to null.
			_matrixAttributes.SetValue(name, value, (string)null);
		}

		public decimal GetMatrixAttributeValue(string name)
		{
			// A missing attribute reads as 0 here, whereas the setter throws for it.
			if (!_matrixAttributes.TryGet(name, out var variable))
			{
				return decimal.Zero;
			}

			return variable.Value;
		}
	}
}
