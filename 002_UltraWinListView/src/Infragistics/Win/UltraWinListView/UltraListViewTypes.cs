using System;
using System.Collections.Generic;
using Infragistics.Shared;



namespace Infragistics.Win.UltraWinListView
{
    /// <summary>
	/// Specifies various states the UltraListView can be in.
	/// </summary>
	#region UltraListViewStates
	
	[Flags()]
	public enum UltraListViewStates : long
	{
		/// <summary>
		/// Indicates that none of the states is in effect.
		/// </summary>
        None                        = 0,

        /// <summary>
        /// Indicates that one of the items is in edit mode.
        /// </summary>
        ItemInEditMode              = 1 << 0,

        /// <summary>
        /// Indicates that one of the items is active.
        /// </summary>
        ItemActive                  = 1 << 1,

        /// <summary>
        /// Indicates that checkboxes are in effect.
        /// </summary>
        HasCheckboxes               = 1 << 2,

		/// <summary>
		/// Indicates that selection is in effect.
		/// </summary>
        SupportsSelection			= 1 << 3,

        /// <summary>
        /// Indicates that extended (multi) selection is in effect.
        /// </summary>
        SupportsExtendedSelection	= 1 << 4,

        /// <summary>
        /// Indicates that horizontal scrollbar displayed is necessary.
        /// </summary>
        NeedsHorizontalScrollbar    = 1 << 5,

        /// <summary>
        /// Indicates that vertical scrollbar displayed is necessary.
        /// </summary>
        NeedsVerticalScrollbar      = 1 << 6,

        /// <summary>
        /// Indicates that the listview supports Home/End/Ctrl + Left/Right navigation.
        /// </summary>
        SupportsHorizontalItemNavigation = 1 << 7,

        /// <summary>
        /// Indicates that the user is currently drawing a lasso to select items.
        /// </summary>
        LassoSelectionInProgress = 1 << 8,
    }

	#endregion // UltraListViewStates


}

namespace Infragistics.Win.UltraWinListView
{
	
	/// <summary>
	/// An enumeration whose values specify the use of the UltraListView as that of a control of that style.
	/// </summary>
	/// <seealso cref="P:Infragistics.Win.UltraWinListView.UltraListView.View" />
	/// <seealso cref="M:Infragistics.Win.UltraWinListView.UltraListView.ChangeViewStyle(Infragistics.Win.UltraWinListView.UltraListViewStyle)" />
	/// <seealso cref="T:Infragistics.Win.UltraWinListView.UltraListViewStyle" />
	#region UltraListViewStyle

	[ Serializable() ]
	public enum UltraListViewStyle : int
	{
		/// <summary>
		/// Specifies that the control uses the Details view of the ListView.  Details view shows an
		/// item and all its subitems (columns) arranged in a single row. Each column can have an
		/// individual alignment. The first column always contains the item icon and label.  All other
		/// subitems can optionally have icons and labels as well, all left-aligned. All columns
		/// except the first can be right- or center-aligned.
		/// </summary>
		Details = 0,

		/// <summary>
		/// Specifies that the control uses Icons view. This view is similar to the Details
		/// view except items are arranged into multiple columns, items can be in any position in the
		/// view, the user can edit item labels in place, and the extra subitem information is not displayed.
		/// </summary>
		Icons = 1,

		/// <summary>
		/// Specifies that the control uses List view. This view shows items arranged in columns
		/// but sorted horizontally rather than vertically as in the Icons view. A vertical
		/// scroll bar is available with this view. This view must be paired with virtual mode.
		/// </summary>
		List = 2,

		/// <summary>
		/// Specifies that the control uses Tiles view, which shows items arranged left-to-right in rows of icon plus
		/// content tile. Content tiles can be configured to display extra subitem information.
		/// </summary>
		Tiles = 3,

        /// <summary>
        /// Specifies that the control uses Thumbnails view.  This view shows thumbnail images for the
        /// items, with a caption for each.
        /// </summary>
        Thumbnails = 4
	}

	#endregion // UltraListViewStyle
}

namespace Infragistics.Win.UltraWinListView.Design
{
	#region IListViewDesignInfo Interface

public interface IListViewDesignInfo
{		
	
		UltraListViewColumnBase[] GetColumns(UltraListViewStyle view);
		int GetColumnWidthResolved(UltraListViewColumnBase listColumn);
	}

	#endregion // IListViewDesignInfo Interface
	}
