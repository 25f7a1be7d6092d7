/*
 * Checks two parts of the list-view control library. The first is the serialization binder: a type
 * named under the versioned list-view assembly resolves to the type loaded here, and any other
 * assembly is left to the base binder. The second is the custom property info collection, indexed
 * by enum value.
 */
using System;
using Infragistics.Win.UltraWinListView;
using Xunit;

namespace Tests
{
    public class ControlLibraryTests
    {
        [Fact]
        public void BinderMapsListViewAssemblyToThisOneAndLeavesOthersToTheBase()
        {
            var binder = new Infragistics.Win.UltraWinListView.Serialization.Binder();

            Type mapped = binder.BindToType("Infragistics.Win.UltraWinListView.v9.1, Version=9.1.20091.1000, Culture=neutral",
                "Infragistics.Win.UltraWinListView.UltraListViewStyle");
            Type other = binder.BindToType(typeof(Uri).Assembly.FullName, "System.Uri");

            Assert.Equal(typeof(UltraListViewStyle), mapped);
            Assert.Equal(typeof(Uri), other);
        }

        [Fact]
        public void PropertyInfoCollectionIndexesEachPropertyAtItsOwnPosition()
        {
            var infos = new UltraListViewCustomPropertyInfoCollection();

            // Every enum value must index an info whose Name is that value's own name, so an info
            // stored at the wrong position fails here.
            foreach (UltraListViewApplicationStylingCustomProperty property in Enum.GetValues(typeof(UltraListViewApplicationStylingCustomProperty)))
                Assert.Equal(property.ToString(), infos[property].Name);
            Assert.Equal(PropertyIds.ImageTransparentColor, infos[UltraListViewApplicationStylingCustomProperty.ImageTransparentColor].PropertyId);
            Assert.All(infos.AppStyleProperties, p => Assert.False(string.IsNullOrEmpty(p.Description)));
        }
    }
}
