// Stands in for DevExpress.Utils: appearance, alignment and drawing helpers that the grid and editors share.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }

    public enum DefaultBoolean { True, False, Default }

    /// <summary>Colors and text options of a grid element.</summary>
    public class AppearanceObject
    {
        public Color BackColor { get; set; }
        public Color ForeColor { get; set; }
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class AppearanceOptions
    {
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    /// <summary>Compares cell values by value, as DevExpress does: 1 (Int32) equals 1L and "1".</summary>
    internal static class ValueComparer
    {
        internal static bool AreEqual(object oA, object oB)
        {
            if (oA == null || oA is DBNull)
                return oB == null || oB is DBNull;
            if (oB == null || oB is DBNull)
                return false;
            if (oA.Equals(oB))
                return true;
            if (IsNumber(oA) && IsNumber(oB))
                return Convert.ToDecimal(oA) == Convert.ToDecimal(oB);
            return string.Equals(Convert.ToString(oA, CultureInfo.InvariantCulture), Convert.ToString(oB, CultureInfo.InvariantCulture));
        }

        internal static bool IsNumber(object oValue)
        {
            TypeCode eCode = Convert.GetTypeCode(oValue);
            return eCode >= TypeCode.SByte && eCode <= TypeCode.Decimal;
        }
    }
}

namespace DevExpress.Utils.Drawing
{
    /// <summary>Holds the Graphics that a painter draws on.</summary>
    public class GraphicsCache : IDisposable
    {
        public GraphicsCache(Graphics oGraphics)
        {
            Graphics = oGraphics;
        }

        public Graphics Graphics { get; private set; }

        public void Dispose()
        {
            Graphics = null;
        }
    }

    /// <summary>What a painter draws: its bounds and the inner elements (glyphs) drawn over it.</summary>
    public class ObjectInfoArgs
    {
        public Rectangle Bounds { get; set; }
        public List<object> InnerElements { get; } = new List<object>();
    }

    /// <summary>Draws a column header the way the grid draws it by default.</summary>
    public class ObjectPainter
    {
        private readonly DataGridViewCellPaintingEventArgs oArgs;

        internal ObjectPainter(DataGridViewCellPaintingEventArgs oPaintArgs)
        {
            oArgs = oPaintArgs;
        }

        public void DrawObject(ObjectInfoArgs e)
        {
            oArgs.Paint(oArgs.ClipBounds, DataGridViewPaintParts.All);
        }
    }
}
