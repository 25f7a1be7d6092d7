/*
 * Provides conversion helpers for the formatted-text Word writer: a tri-state to bool mapping, and
 * pixel sizes converted to points, then to the unit set on a WordDocumentWriter.
 */
using Infragistics.Documents.Word;
using System.Drawing;

namespace Infragistics.Win.UltraWinFormattedText.WordWriter
{
    #region Utilities
    public static class Utilities
    {
        #region DefaultableBooleanToBool
        /// <summary>
        /// Only True gives true; False and Default both fall through to false.
        /// </summary>
        internal static bool DefaultableBooleanToBool(DefaultableBoolean boolean)
        {
            bool result = false;
            if (boolean == DefaultableBoolean.True)
                result = true;
            return result;
        }
        #endregion DefaultableBooleanToBool
        #region PixelsToPoints
        internal static SizeF PixelsToPoints(SizeF sizeInPixels)
        {
            // Width and height are converted separately, passing true for the width and false for
            // the height.
            return new SizeF(DrawUtility.PixelsToPoints(sizeInPixels.Width, true), DrawUtility.PixelsToPoints(sizeInPixels.Height, false));
        }
        #endregion PixelsToPoints
        #region PixelsToWordUnits
        internal static SizeF PixelsToWordUnits(Size sizeInPixels, WordDocumentWriter wordDocumentWriter)
        {
            // The Size argument converts implicitly to SizeF before the points conversion.
            SizeF result = Utilities.PixelsToPoints(sizeInPixels);
            result.Width = WordDocumentWriter.ConvertUnits(result.Width, UnitOfMeasurement.Points, wordDocumentWriter.Unit);
            result.Height = WordDocumentWriter.ConvertUnits(result.Height, UnitOfMeasurement.Points, wordDocumentWriter.Unit);
            return result;
        }
        #endregion PixelsToWordUnits
    }
    #endregion Utilities
}
