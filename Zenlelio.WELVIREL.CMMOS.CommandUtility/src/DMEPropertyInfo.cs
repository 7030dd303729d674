using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Die <see cref="DMEPropertyInfo"/>-Klasse ist eine vereinfachte Fassung
	/// der .NET-Klasse <see cref="System.Reflection.PropertyInfo"/>.
	/// </summary>
	public class DMEPropertyInfo
	{
		/// <summary>
		/// Computed once per process; type checks elsewhere compare against this full name string.
		/// </summary>
		private static string dmeIJKTypeName = typeof(DMEIJK).FullName;

		private string name;
		private DMEPropertyType type;

		/// <summary>
		/// Die DME-Bezeichnung des Property (ermittelt aus Custom Attribute, nicht
		/// aus der .NET-) Bezeichnung). Die Bezeichnung ist immer im vollständig
		/// qualifizierten Format.
		/// </summary>
		public string Name
		{
			get { return name; }
		}
		/// <summary>
		/// Der Typ des Property ist DME-orientiert, nicht .NET.
		/// </summary>
		public DMEPropertyType Type
		{
			get { return type; }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DMEPropertyInfo(string name, DMEPropertyType type)
		{
			this.name = name;
			this.type = type;
		}

		/// <summary>
		/// Der vollständige Typname von <see cref="DMEIJK"/>.
		/// </summary>
		public static string DMEIJKTypeName
		{
			get { return dmeIJKTypeName; }
		}
	}
}
