/*
 * Paints label text embossed: a black copy one pixel down and right under a light gray copy,
 * always from the top-left, so TextAlign has no effect.
 */
using System.Windows.Forms;
using System.Drawing;

namespace App.Choices {
    public class EmbossedLabel : Label {
        protected override void OnPaint(PaintEventArgs e) {
            Font f = this.Font;
            using (SolidBrush shadow = new SolidBrush(Color.Black), light = new SolidBrush(Color.FromArgb(224, 224, 224))) {
                e.Graphics.DrawString(Text, f, shadow, 1, 1);
                e.Graphics.DrawString(Text, f, light, 0, 0);
            }
        }
    }
}
