/*
 * Holds the feature and version name strings as compile-time constants, grouped by release from
 * 9.2 through 12.2, with each version label followed by the feature names listed under it. The
 * class has no methods or state, and since every member is an internal const, each value is copied
 * into referencing code in this assembly when it is compiled.
 */
using System;

namespace Infragistics
{
	#region FeatureInfo
	/// <summary>
	/// The static FeatureInfo class that contains our strings, such as the version info.
	/// </summary>
	internal static class FeatureInfo
	{
		#region Constants

		/// <summary>
		/// The version labels are plain "major.minor" strings, separate from the feature names, and
		/// do not mark which features belong to them.
		/// </summary>
		internal const string Version_9_2 = "9.2";
		
		#region Version 9.2
		
		internal const string FeatureName_ColumnMovingIndicators = "ColumnMovingIndicators";
		internal const string FeatureName_ControlContainerEditor = "ControlContainerEditor";
		internal const string FeatureName_RowSelectorStateSpecificImages = "RowSelectorStateSpecificImages";
		internal const string FeatureName_UltraTilePanel = "UltraTilePanel";
		internal const string FeatureName_UltraTimeLineView = "UltraTimeLineView";
		internal const string FeatureName_CellActiveAppearance = "CellActiveAppearance";

		#endregion

		internal const string Version_10_1 = "10.1";

		#region Version 10.1

		internal const string FeatureName_AutoSuggestFilterMode = "AutoSuggestFilterMode";

		internal const string FeatureName_UltraGanttView = "UltraGanttView";
		internal const string FeatureName_UltraSplitter = "UltraSplitter";

		internal const string FeatureName_ActivityIndicator = "ActivityIndicator";

		internal const string FeatureName_UltraMessageBox = "UltraMessageBox";

		/// <summary>
		/// Sub-feature values are short names such as "TaskSettings" without the parent feature's
		/// prefix, so they are distinct only when paired with their parent feature name.
		/// </summary>
		internal const string SubFeatureName_UltraGanttView_TaskSettings = "TaskSettings";
		#endregion

		internal const string Version_10_2 = "10.2";

		#region Version 10.2

		/// <summary>
		/// This value carries an "UltraGanttView_" prefix, while the other names in this class do
		/// not share one format.
		/// </summary>
		internal const string FeatureName_UltraGanttView_TaskWorkingHourMode = "UltraGanttView_TaskWorkingHourMode";

		internal const string FeatureName_UltraFormManager = "UltraFormManager";

		internal const string FeatureName_RuntimeDialogRestyling = "RuntimeDialogRestyling";

		internal const string FeatureName_TimeSpanEditor = "TimeSpanEditor";

		#endregion

		internal const string Version_10_3 = "10.3";

        #region Version 10.3

		internal const string FeatureName_Office2010BackStage = "Office2010BackStage";

		internal const string FeatureName_Editors_WindowsMessages = "Editors_WindowsMessages";
		
		internal const string FeatureName_Office2010Ribbon = "Office2010Ribbon";

        #endregion

		internal const string Version_11_1 = "11.1";

		#region Version 11.1

		internal const string FeatureName_IGWord = "IGWord";

		internal const string FeatureName_WinGridWordWriter = "WinGridWordWriter";

		internal const string FeatureName_RibbonCustomizaton = "RibbonCustomization";

		internal const string FeatureName_FormattedTextWordWriter = "FormattedTextWordWriter";

		internal const string FeatureName_IGWordDOM = "IGWordDOM";
		#endregion

		internal const string Version_11_2 = "11.2";

		#region Version 11.2

		/// <summary>
		/// Some values use spaced phrases instead of identifier-style names, so any string
		/// comparison against them must match the spaces and casing exactly.
		/// </summary>
		internal const string FeatureName_WinGridAsynchronousExporting = "WinGrid Asynchronous Exporting";

		internal const string FeatureName_ExcelAdditions = "ExcelAdditions"; 

		internal const string FeatureName_GanttViewCustomColumns = "GanttView Custom Columns";

		internal const string FeatureName_ExcelShapesSupport = "ExcelShapesSupport";

		internal const string FeatureName_IGGrammar = "IGGrammar";

		/// <summary>
		/// This sub-feature value repeats its parent's full text plus " Sorting".
		/// </summary>
		internal const string SubFeatureName_GanttViewCustomColumns_Sorting = "GanttView Custom Columns Sorting";

		#endregion

		internal const string Version_12_1 = "12.1";

		#region Version 12.1

		/// <summary>
		/// The string value and the constant's name are worded differently, so code or data must
		/// use the value, not the name.
		/// </summary>
		internal const string FeatureName_GanttViewPrinting = "UltraGanttView Printing";

		internal const string FeatureName_WinGridExternalSummaryCalculations = "WinGrid External Summary Calculations";

		internal const string FeatureName_ExcelTables = "ExcelTables";

		internal const string FeatureName_ExcelCellFormats = "ExcelCellFormats";

		internal const string FeatureName_ExcelGetCellByName = "ExcelGetCellByName";

		internal const string FeatureName_WinGridEmptyMessage = "WinGrid Empty Message";

		internal const string FeatureName_WinGridExternalFiltering = "WinGrid External Filtering";

		#endregion

		internal const string Version_12_2 = "12.2";

		#region Version 12.2

		/// <summary>
		/// Only two features are listed for 12.2, and both values use spaced phrases.
		/// </summary>
		internal const string FeatureName_WindowsTouchFriendlyMetrics = "Windows Touch Friendly Metrics";

		internal const string FeatureName_SetScrollBarHeightAndWidthImplementation = "Set ScrollBar Height and Width Implementation";

		#endregion

		#endregion
	}
	#endregion
}
