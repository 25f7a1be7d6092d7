// Stand-in for the parts of the Infragistics control library that 002_UltraWinListView and
// 003_Infragistics call; that library can't be had here. Only the called members are written.
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public static class DrawUtility
    {
        /// <summary>Pixels to points at the screen's resolution along the given axis.</summary>
        public static float PixelsToPoints(float pixels, bool horizontal)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                return pixels * 72f / (horizontal ? graphics.DpiX : graphics.DpiY);
            }
        }
    }
}

namespace Infragistics.Win.Serialization
{
    public class Binder : SerializationBinder
    {
        /// <summary>Resolves the type by its assembly-qualified name, "type, assembly".</summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
        }
    }
}

namespace Infragistics.Win.AppStyling.Definitions
{
    public class AppStyleProperty
    {
        public AppStyleProperty(string name, Type propertyType, object defaultValue, object resetValue, string description)
        {
            Name = name;
            PropertyType = propertyType;
            DefaultValue = defaultValue;
            ResetValue = resetValue;
            Description = description;
        }

        public string Name { get; }
        public Type PropertyType { get; }
        public object DefaultValue { get; }
        public object ResetValue { get; }
        public string Description { get; }
    }
}

namespace Infragistics.Documents.Word
{
    public enum UnitOfMeasurement { Points, Twips, Inches, Centimeters, Millimeters }

    public class WordDocumentWriter
    {
        public UnitOfMeasurement Unit { get; set; }

        /// <summary>Converts a length between units through its size in points.</summary>
        public static float ConvertUnits(float value, UnitOfMeasurement from, UnitOfMeasurement to)
        {
            return value * PointsPer(from) / PointsPer(to);
        }

        private static float PointsPer(UnitOfMeasurement unit)
        {
            switch (unit)
            {
                case UnitOfMeasurement.Twips: return 1f / 20f;
                case UnitOfMeasurement.Inches: return 72f;
                case UnitOfMeasurement.Centimeters: return 72f / 2.54f;
                case UnitOfMeasurement.Millimeters: return 72f / 25.4f;
                default: return 1f;
            }
        }
    }
}
