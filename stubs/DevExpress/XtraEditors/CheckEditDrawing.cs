// Stands in for DevExpress's XtraEditors check edit view info and painter, used to draw a check box glyph (e.g. in a column header).
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.ViewInfo
{
    /// <summary>Where and how a check edit is drawn.</summary>
    public class CheckEditViewInfo
    {
        internal CheckEditViewInfo(RepositoryItemCheckEdit oItem)
        {
            Item = oItem;
        }

        public RepositoryItemCheckEdit Item { get; private set; }
        public object EditValue { get; set; }
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; set; }
        internal Rectangle GlyphRect { get; private set; }

        /// <summary>Places the glyph in Bounds as the item's GlyphAlignment says.</summary>
        public void CalcViewInfo(Graphics g)
        {
            // The Graphics argument is unused and only the glyph is placed, whereas DevExpress
            // also lays out the caption.
            GlyphRect = CheckEditPainter.GlyphBounds(Bounds, Item.GlyphAlignment);
        }
    }
}

namespace DevExpress.XtraEditors.Drawing
{
    public class ControlGraphicsInfoArgs
    {
        public ControlGraphicsInfoArgs(CheckEditViewInfo oViewInfo, GraphicsCache oCache, Rectangle rBounds)
        {
            ViewInfo = oViewInfo;
            Cache = oCache;
            Bounds = rBounds;
        }

        public CheckEditViewInfo ViewInfo { get; private set; }
        public GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
    }

    /// <summary>Draws a check box glyph.</summary>
    public class CheckEditPainter
    {
        private const int GlyphSize = 13;

        public void Draw(ControlGraphicsInfoArgs e)
        {
            CheckEditViewInfo oInfo = e.ViewInfo;
            // Draws only a flat Windows Forms check box of a fixed size, whereas DevExpress paints
            // the glyph and the Caption in the current skin.
            DrawGlyph(e.Cache.Graphics, oInfo.GlyphRect, oInfo.Item.IsChecked(oInfo.EditValue));
        }

        internal static Rectangle GlyphBounds(Rectangle rBounds, HorzAlignment eAlignment)
        {
            int iX;
            if (eAlignment == HorzAlignment.Center)
                iX = rBounds.Left + (rBounds.Width - GlyphSize) / 2;
            else if (eAlignment == HorzAlignment.Far)
                iX = rBounds.Right - GlyphSize - 3;
            else
                iX = rBounds.Left + 3;
            return new Rectangle(iX, rBounds.Top + (rBounds.Height - GlyphSize) / 2, GlyphSize, GlyphSize);
        }

        internal static void DrawGlyph(Graphics g, Rectangle rGlyph, bool bChecked)
        {
            ControlPaint.DrawCheckBox(g, rGlyph, bChecked ? ButtonState.Checked | ButtonState.Flat : ButtonState.Normal | ButtonState.Flat);
        }
    }
}
