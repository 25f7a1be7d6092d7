/*
 * Holds compile-time string constants naming the resource base, the design-time assembly, the list
 * view assembly and product, and the build configuration. The serialization binder uses one of
 * them as a fallback assembly name.
 */
using System;

// Assembly reference class
internal class AssemblyRef
{
	public const string BaseResourceName = "Infragistics.Win.UltraWinListView.strings";

	internal const string AssemblyPrefix = "Fensarix";
	public const string Design = "Fensarix.Win.v12.2.Design, Version=12.2.20122.2018, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb";
	/// <summary>
	/// The binder appends this to type names when reading the list view assembly's full name fails.
	/// </summary>
	internal const string BinderAssemblyName = "Fensarix.Win.UltraWinListView.v12.2";
	internal const string AssemblyName = "Fensarix.Win.UltraWinListView.v12.2";
	internal const string AssemblyProduct = "Fensarix.Win.UltraWinListView";
	internal const string AssemblyDescriptionBase = "Infragistics UltraListView Control class library";
	internal const string Configuration = "Release";
	internal const string ProductTitleSuffix = "";
}
