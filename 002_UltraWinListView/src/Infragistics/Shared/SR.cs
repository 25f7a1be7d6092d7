/*
 * Looks up localizable strings by name in this assembly's resources named by
 * AssemblyRef.BaseResourceName; an unknown name gives null.
 */
using System.Resources;

namespace Infragistics.Shared
{
	/// <summary>
	/// Reads the assembly's localizable strings.
	/// </summary>
	internal static class SR
	{
		private static readonly ResourceManager resources = new ResourceManager( AssemblyRef.BaseResourceName, typeof( SR ).Assembly );

		public static string GetString( string name )
		{
			return resources.GetString( name );
		}
	}
}
