/*
 * Builds a fixed, sorted table of descriptors for the list view's application-styling custom
 * properties when constructed, with one entry per value of the custom-property enum. Populate
 * fills the inner list through a switch that supplies each entry's type, default value, reset
 * value, property id and localized description. It then sorts the list, using the collection
 * itself as the comparer, which defers to each descriptor's IComparable. Entries are read by
 * position, by an enum value turned into an integer index, or by a linear scan on PropertyIds. The
 * name and app-style property arrays are projected in list order.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.AppStyling.Definitions;

namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewCustomPropertyInfoCollection Class

	internal class UltraListViewCustomPropertyInfoCollection : CollectionBase, IComparer
	{
		#region Constructor

		public UltraListViewCustomPropertyInfoCollection( )
		{
			this.Populate( );
		}

		#endregion // Constructor

		#region Indexer

		public UltraListViewCustomPropertyInfo this[ UltraListViewApplicationStylingCustomProperty property ]
		{
			get
			{
				// The integer from ToInteger is used directly as a list index with no search, so
				// this returns the right entry only while sorted position matches that integer.
				int i = UltraListViewCustomPropertyInfo.ToInteger( property );
				return this.InnerList[ i ] as UltraListViewCustomPropertyInfo;
			}
		}

		public UltraListViewCustomPropertyInfo this[ int index ]
		{
			get
			{
				return this.InnerList[ index ] as UltraListViewCustomPropertyInfo;
			}
		}

		public UltraListViewCustomPropertyInfo this[ PropertyIds property ]
		{
			get
			{
				ArrayList list = this.InnerList;
				// Linear scan that returns the first entry carrying the id, or null if none does.
				for ( int i = list.Count, j = 0; j < i; j++ )
				{
					UltraListViewCustomPropertyInfo info = list[j] as UltraListViewCustomPropertyInfo;
					if (info.PropertyId == property)
						return info;
				}

				return null;
			}
		}

		#endregion // Indexer

		#region Sort

		private void Sort( )
		{
			ArrayList list = this.InnerList;
			list.Sort( this );
		}

		#endregion // Sort

		#region Populate

		private void Populate( )
		{
			Array enumValues = Enum.GetValues( typeof( UltraListViewApplicationStylingCustomProperty ) );
			int i = enumValues.Length;

			this.InnerList.Clear( );

			for ( int j = 0; j < i; j++ )
			{
				UltraListViewApplicationStylingCustomProperty property = (UltraListViewApplicationStylingCustomProperty)enumValues.GetValue( j );
				string name = UltraListViewCustomPropertyInfo.ToName( property );

				Type type = null;
				object defaultValue = null;
				object resetValue = null;
				// Enum values the switch does not handle keep these fallbacks: null type and
				// values, the DefaultImage id and an empty description.
				PropertyIds propertyId = PropertyIds.DefaultImage;
				string description = string.Empty;

				switch ( property )
				{
					case UltraListViewApplicationStylingCustomProperty.DefaultImage:
						type = typeof( Image );
						defaultValue = null;
						resetValue = null;
						propertyId = PropertyIds.DefaultImage;
						description = SR.GetString( "UltraListViewItemSettings_P_DefaultImage" );
						break;
					case UltraListViewApplicationStylingCustomProperty.ImageTransparentColor:
						type = typeof( Color );
						defaultValue = Color.Empty;
						// Default and reset differ here: the default is Color.Empty, while the
						// reset value comes from the list view's static field.
						resetValue = UltraListView.defaultImageTransparentColor;
						propertyId = PropertyIds.ImageTransparentColor;
						description = SR.GetString( "UltraListView_P_ImageTransparentColor" );
						break;
				}

				this.InnerList.Add( new UltraListViewCustomPropertyInfo( 
					property, name, 
					type, defaultValue, resetValue, 
					propertyId, description ) );
			}

			// Sorting once all entries are added fixes the order that the integer indexer and both
			// projected arrays follow.
			this.Sort( );
		}

		#endregion // Populate

		#region PropertyNames
		
		public string[] PropertyNames
		{
			get
			{
				int count = this.Count;
				string[] names = new string[count];
				for ( int i = 0; i < count; i++ )
					names[i] = this[i].Name;

				return names;
			}
		}
		#endregion // PropertyNames

		#region AppStyleProperties
		
		public Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] AppStyleProperties
		{
			get
			{
				int count = this.Count;
				Infragistics.Win.AppStyling.Definitions.AppStyleProperty[] appStyleProps = new Infragistics.Win.AppStyling.Definitions.AppStyleProperty[count];
				for ( int i = 0; i < count; i++ )
					appStyleProps[i] = this[i].AppStyleProperty;

				return appStyleProps;
			}
		}
		#endregion // AppStyleProperties
		
		#region IComparer.Compare
		int IComparer.Compare( object x, object y )
		{
			IComparable cx = x as UltraListViewCustomPropertyInfo;
			IComparable cy = y as UltraListViewCustomPropertyInfo;
			// Null or non-descriptor items compare as equal rather than failing a cast.
			if ( null == cx || null == cy )
				return 0;

			return cx.CompareTo( cy );
		}
		#endregion // IComparer.Compare
	}

	#endregion // UltraListViewCustomPropertyInfoCollection Class
} // namespace Infragistics.Win.UltraWinListView
