/*
 * Bundles one list view styling property with its display name, its PropertyIds value and an
 * AppStyleProperty built from the constructor's type, default value, reset value and description.
 * Comparison uses only the enum's integer value, so sorting a set of these puts them in the enum's
 * declared order (DefaultImage 0 before ImageTransparentColor 1), whatever their names.
 */
using System;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewCustomPropertyInfo Class

	/// <summary>
	/// Describes one application styling property of the list view. Instances order by their
	/// property's integer value, so a sorted collection holds each at index ToInteger( property ).
	/// </summary>
	internal class UltraListViewCustomPropertyInfo : IComparable
	{
		private readonly UltraListViewApplicationStylingCustomProperty property;
		private readonly string name;
		private readonly PropertyIds propertyId;
		private readonly AppStyleProperty appStyleProperty;

		public UltraListViewCustomPropertyInfo( UltraListViewApplicationStylingCustomProperty property, string name,
			Type type, object defaultValue, object resetValue,
			PropertyIds propertyId, string description )
		{
			this.property = property;
			this.name = name;
			this.propertyId = propertyId;
			// The same name is given to the AppStyleProperty, so Name and AppStyleProperty.Name
			// always match.
			this.appStyleProperty = new AppStyleProperty( name, type, defaultValue, resetValue, description );
		}

		public string Name { get { return this.name; } }

		public PropertyIds PropertyId { get { return this.propertyId; } }

		public AppStyleProperty AppStyleProperty { get { return this.appStyleProperty; } }

		public static int ToInteger( UltraListViewApplicationStylingCustomProperty property )
		{
			return (int)property;
		}

		public static string ToName( UltraListViewApplicationStylingCustomProperty property )
		{
			// Gives the enum member's identifier, such as "ImageTransparentColor"; nothing ties it
			// to the name passed to the constructor.
			return property.ToString( );
		}

		int IComparable.CompareTo( object obj )
		{
			UltraListViewCustomPropertyInfo other = obj as UltraListViewCustomPropertyInfo;
			// The result 1 puts this instance after a null or non-matching object, so those sort
			// first.
			if ( null == other )
				return 1;

			return ToInteger( this.property ).CompareTo( ToInteger( other.property ) );
		}
	}

	#endregion // UltraListViewCustomPropertyInfo Class
}
