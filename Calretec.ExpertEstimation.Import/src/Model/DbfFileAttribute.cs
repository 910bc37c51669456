/*
 * Defines two single-use attributes: one tags a property with a name string, the other tags a
 * class with a DbfFile value, and each just stores its constructor argument to be read back.
 */
using System;

namespace Calretec.ExpertEstimation.Import.Model
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class DbfFieldAttribute : Attribute
	{
		private readonly string _name;

		public DbfFieldAttribute(string name)
		{
			_name = name;
		}

		public string Name => _name;
	}
	
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class DbfFileAttribute : Attribute
	{
		private readonly DbfFile _file;
		public DbfFileAttribute(DbfFile file) => _file = file;
		public DbfFile File => _file;
	}
}
