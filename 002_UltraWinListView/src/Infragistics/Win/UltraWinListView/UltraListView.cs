using System.Drawing;

namespace Infragistics.Win.UltraWinListView
{
	/// <summary>
	/// The list view control of this assembly; the serialization binder resolves types through its assembly.
	/// </summary>
	public class UltraListView : System.Windows.Forms.Control
	{
		internal static readonly Color defaultImageTransparentColor = Color.Magenta;
	}

	/// <summary>
	/// Base class of the list view's columns.
	/// </summary>
	public abstract class UltraListViewColumnBase
	{
	}

	/// <summary>
	/// The properties of the list view that application styling can set.
	/// </summary>
	public enum UltraListViewApplicationStylingCustomProperty
	{
		DefaultImage = 0,
		ImageTransparentColor = 1,
	}

	/// <summary>
	/// Identifies the properties of the list view.
	/// </summary>
	public enum PropertyIds
	{
		DefaultImage,
		ImageTransparentColor,
	}
}
