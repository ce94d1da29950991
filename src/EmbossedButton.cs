/*
 * Paints a flat two-tone button by hand: a lighter upper half and darker lower half split by a
 * thin line, a black outer and dark gray inner border, and centered text over a black shadow.
 * Mouse down and mouse up set and clear a pressed flag and repaint. While pressed, both text
 * copies shift one pixel down and right so the label looks pushed in.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Text;

namespace App.Choices {
    public class EmbossedButton : Button {
        bool pressed;

        protected override void OnPaint(PaintEventArgs e) {
            Font f = new Font(StringTable.GetString453(), 9, FontStyle.Regular);
            Graphics g = e.Graphics;

            // Height / 2 is integer division: for Height 25 the top fill covers y 1 to 12 and the
            // bottom fill y 12 to 24.
            g.FillRectangle(new SolidBrush(Color.FromArgb(132, 152, 152)), 1, 1, Width - 2, Height / 2);
            g.FillRectangle(new SolidBrush(Color.FromArgb(128, 128, 128)), 1, Height / 2, Width - 2, Height / 2);
            g.DrawLine(new Pen(Color.FromArgb(130, 140, 140)), 0, Height / 2, Width, Height / 2);

            g.DrawRectangle(new Pen(new SolidBrush(Color.Black), 1), 0, 0, Width - 1, Height - 1);
            g.DrawRectangle(new Pen(new SolidBrush(Color.FromArgb(64, 64, 64)), 1), 1, 1, Width - 3, Height - 3);

            var s = g.MeasureString(Text, f);
            var x = Width / 2 - (float)(s.Width / 2);
            float y = Height / 2;
            y -= s.Height / 2;

            if (!pressed) {
                g.DrawString(Text, f, new SolidBrush(Color.FromArgb(0, 0, 0)), x + 1, y + 1);
                g.DrawString(Text, f, new SolidBrush(Color.FromArgb(224, 224, 224)), x, y);
            } else {
                g.DrawString(Text, f, new SolidBrush(Color.FromArgb(0, 0, 0)), x + 2, y + 2);
                g.DrawString(Text, f, new SolidBrush(Color.FromArgb(224, 224, 224)), x + 1, y + 1);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e) {
            pressed = true;
            base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e) {
            pressed = false;
            base.OnMouseUp(e);
            Invalidate();
        }

        protected override void OnClick(EventArgs e) {
            base.OnClick(e);
        }

        /// <summary>
        /// Empty, with no base call, so MouseHover subscribers are never notified.
        /// </summary>
        protected override void OnMouseHover(EventArgs e) {
        }
    }
}
