/*
 * Draws a clickable strip of cells and keeps per-index selection and level state for them. Each
 * paint lays out 99 cells from left to right and fills them from Levels and Selected. It also
 * records each cell's x position and index into Cells, and the mouse handlers hit-test against
 * those records, so clicks follow the layout of the most recent paint. A left click selects one
 * index and sets an anchor; a right click, when enabled and after a left click, selects the run
 * between the anchor and the clicked index. Each selecting click raises Activated and then
 * SelectionChanged, and Active switches between two color sets.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Text;

namespace App.Choices {
    public class SequenceStrip : UserControl {
        /// <summary>
        /// Index of the last left-clicked cell; it stays -1 until then, which keeps right-click
        /// range selection off.
        /// </summary>
        int anchorIndex = -1;
        /// <summary>
        /// Indexed by a cell's Count, so only slots 21 through 119 are drawn.
        /// </summary>
        public bool[] Selected = new bool[255];
        /// <summary>
        /// Hit-test records rewritten on every paint in drawing order. Slots 0 to 98 get IsEnabled
        /// (true for upper cells), Count (the Selected and Levels index) and Total (the left x used
        /// for hit testing).
        /// </summary>
        public StripCell[] Cells = new StripCell[255];
        /// <summary>
        /// Per-index mark: 1 fills with levelOneColor, and 2 or more fills with levelTwoColor and
        /// hides the selection fill. 0 or less draws nothing.
        /// </summary>
        public int[] Levels = new int[255];
        private Color activeFillColor = Color.PeachPuff;
        private Color inactiveFillColor = Color.DimGray;
        /// <summary>
        /// fillColor and lineColor are the current colors chosen by Active, starting with the
        /// inactive pair.
        /// </summary>
        private Color fillColor = Color.DimGray;
        private Color levelOneColor = Color.FromArgb(132, 192, 192);
        private Color levelTwoColor = Color.Red;
        private Color activeLineColor = Color.Black;
        private Color inactiveLineColor = Color.DimGray;
        private Color lineColor = Color.DimGray;

        bool active = false;
        bool rangeSelectEnabled = true;
        /// <summary>
        /// One third of the 8-pixel width of a wide cell. Notches and upper cells are sized in it,
        /// and (int)unit, which is 2, offsets upper-cell hit ranges.
        /// </summary>
        float unit = 2.6666667f;

        private IContainer components = null;

        /// <summary>
        /// Shape of a wide cell: Open has its upper part cut on the right, Split on both sides and
        /// Close on the left. Base is the short upper cell drawn across the boundary between two
        /// wide cells.
        /// </summary>
        private enum SegmentKind {
            Open = 0,
            Split = 1,
            Close = 2,
            Base = 3,
        }

        public delegate void PlainHandler();
        public event PlainHandler Activated;

        public delegate void IndexChangedHandler(SequenceStrip sender, int index);
        /// <summary>
        /// Passes the clicked cell's Count, also for a range selection, where the run's other end
        /// is the anchor.
        /// </summary>
        public event IndexChangedHandler SelectionChanged;

        /// <summary>
        /// Raised on every mouse-up over the control with 0 as the index, whether or not a cell was
        /// hit.
        /// </summary>
        public event IndexChangedHandler Released;

        private delegate void PaintHandler(Graphics gr);

        public SequenceStrip() {
            // Double buffering, with all painting done in WM_PAINT, avoids flicker from the
            // layered fills, and ResizeRedraw repaints on every resize.
            this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Every StripCell is created up front, so hit testing in myClick can read any slot
            // without a null check.
            for (int i = 0; i < Cells.Length; i++) {
                Cells[i] = new StripCell();
                Levels[i] = 0;
            }

            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs pe) {
            base.OnPaint(pe);
            if (IsHandleCreated) {
                // Invoke needs a window handle, hence the check; called from the UI thread, it
                // runs drawCells directly on this paint's Graphics.
                Invoke(new PaintHandler(drawCells), new object[] { pe.Graphics });
            }
        }

        /// <summary>
        /// Walks the cells left to right, with curIdx as the Selected/Levels index, curCounter as
        /// the Cells slot and pressCounter as the x of the current wide cell. The first three cells
        /// sit at x 0 and 8, then the loop repeats a twelve-cell pattern eight times. For every
        /// cell it draws the level fill, then the selection fill, then the outline, and writes that
        /// cell's hit-test record.
        /// </summary>
        private void drawCells(Graphics graphicsIn) {
            Graphics g = graphicsIn;

            int curCounter = 0;
            int pressCounter = 0;
            // Drawing starts at index 21, so Selected and Levels below that are never shown.
            int curIdx = 21;

            // The level fill comes first so the selection fill and the outline land on top of it.
            if (Levels[curIdx] > 0)
                if (Levels[curIdx] == 1)
                    drawTestCell(SegmentKind.Open, pressCounter, levelOneColor, true, false, g);
                else
                    drawTestCell(SegmentKind.Open, pressCounter, levelTwoColor, true, false, g);

            // Skipped when the level is 2 or more, so a level-two mark stays visible on a selected
            // cell. This first cell passes activeFillColor, which drawTestCell still swaps for the
            // inactive color when the strip is not Active.
            if (Selected[curIdx] && Levels[curIdx] < 2)
                drawTestCell(SegmentKind.Open, pressCounter, activeFillColor, true, false, g);

            // The outline pass comes last, so lines are drawn over both fills.
            drawTestCell(SegmentKind.Open, pressCounter, false, g);

            // IsEnabled false marks a wide cell, which is hit-tested at y 9 and below; Total is
            // its left x.
            Cells[curCounter].IsEnabled = false;
            Cells[curCounter].Count = curIdx;
            Cells[curCounter].Total = pressCounter;
            Cells[curCounter].Step = pressCounter + 8;
            curCounter++;
            curIdx++;

            // The upper cell keeps the same pressCounter as the wide cell before it, because
            // drawTestCell places it from cx + 2 * unit, across that cell's right edge.
            if (Levels[curIdx] > 0)
                if (Levels[curIdx] == 1)
                    drawTestCell(SegmentKind.Base, pressCounter, levelOneColor, true, false, g);
                else
                    drawTestCell(SegmentKind.Base, pressCounter, levelTwoColor, true, false, g);

            if (Selected[curIdx] && Levels[curIdx] < 2)
                drawTestCell(SegmentKind.Base, pressCounter, fillColor, true, false, g);

            drawTestCell(SegmentKind.Base, pressCounter, false, g);

            Cells[curCounter].IsEnabled = true;
            Cells[curCounter].Count = curIdx;
            // The hit range starts 2 pixels into the wide cell: for pressCounter 0 the upper cell
            // answers clicks at x 2 through 10.
            Cells[curCounter].Total = pressCounter + (int)unit;
            curCounter++;

            pressCounter += 8;
            curIdx++;

            if (Levels[curIdx] > 0)
                if (Levels[curIdx] == 1)
                    drawTestCell(SegmentKind.Close, pressCounter, levelOneColor, true, false, g);
                else
                    drawTestCell(SegmentKind.Close, pressCounter, levelTwoColor, true, false, g);

            if (Selected[curIdx] && Levels[curIdx] < 2)
                drawTestCell(SegmentKind.Close, pressCounter, fillColor, true, false, g);

            drawTestCell(SegmentKind.Close, pressCounter, false, g);

            Cells[curCounter].IsEnabled = false;
            Cells[curCounter].Count = curIdx;
            Cells[curCounter].Total = pressCounter;

            curIdx++;
            curCounter++;

            // After the first three cells, pressCounter is 16 and curIdx is 24, where the
            // repeating pattern starts.
            pressCounter += 8;

            // Each pass adds twelve cells, seven wide and five upper, and moves 56 pixels right.
            // Eight passes end at index 119 with a right edge at x 464.
            for (int i = 0; i < 8; i++) {
                // Only this first Open of a pass gets isFirstLine true, which draws the hatch
                // pattern.
                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Open, pressCounter, levelOneColor, true, true, g);
                    else
                        drawTestCell(SegmentKind.Open, pressCounter, levelTwoColor, true, true, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Open, pressCounter, fillColor, true, true, g);

                // The outline call also passes true, and since its hatch is drawn after the fills,
                // the hatch overlays any level or selection color.
                drawTestCell(SegmentKind.Open, pressCounter, true, g);

                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                curCounter++;
                curIdx++;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Base, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Base, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Base, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Base, pressCounter, false, g);

                Cells[curCounter].IsEnabled = true;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter + (int)unit;
                curCounter++;
                curIdx++;
                pressCounter += 8;

                // Split has notches on both sides, so it is the wide cell between two upper cells.
                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Split, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Split, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Split, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Split, pressCounter, false, g);

                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                curCounter++;
                curIdx++;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Base, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Base, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Base, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Base, pressCounter, false, g);

                Cells[curCounter].IsEnabled = true;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter + (int)unit;
                curCounter++;

                curIdx++;
                pressCounter += 8;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Close, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Close, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Close, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Close, pressCounter, false, g);

                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                curCounter++;
                curIdx++;

                pressCounter += 8;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Open, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Open, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Open, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Open, pressCounter, false, g);

                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                curCounter++;
                curIdx++;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Base, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Base, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Base, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Base, pressCounter, false, g);

                Cells[curCounter].IsEnabled = true;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter + (int)unit;
                curCounter++;

                curIdx++;
                pressCounter += 8;

                // This group has two Split cells in a row, giving three upper cells between Open
                // and Close.
                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Split, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Split, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Split, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Split, pressCounter, false, g);

                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                curCounter++;

                curIdx++;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Base, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Base, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Base, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Base, pressCounter, false, g);

                Cells[curCounter].IsEnabled = true;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter + (int)unit;
                curCounter++;

                curIdx++;
                pressCounter += 8;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Split, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Split, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Split, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Split, pressCounter, false, g);

                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                curCounter++;

                curIdx++;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Base, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Base, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Base, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Base, pressCounter, false, g);

                Cells[curCounter].IsEnabled = true;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter + (int)unit;
                curCounter++;

                curIdx++;
                pressCounter += 8;

                if (Levels[curIdx] > 0)
                    if (Levels[curIdx] == 1)
                        drawTestCell(SegmentKind.Close, pressCounter, levelOneColor, true, false, g);
                    else
                        drawTestCell(SegmentKind.Close, pressCounter, levelTwoColor, true, false, g);

                if (Selected[curIdx] && Levels[curIdx] < 2)
                    drawTestCell(SegmentKind.Close, pressCounter, fillColor, true, false, g);

                drawTestCell(SegmentKind.Close, pressCounter, false, g);


                Cells[curCounter].IsEnabled = false;
                Cells[curCounter].Count = curIdx;
                Cells[curCounter].Total = pressCounter;
                // pressCounter moves here so the next pass begins its Open cell 8 pixels right of
                // this Close.
                pressCounter += 8;

                curCounter++;
                curIdx++;
            }
        }

        /// <summary>
        /// Setting it picks the active or inactive fill and line colors, then repaints. Level
        /// colors stay as they are; drawTestCell substitutes inactiveFillColor for every fill while
        /// inactive.
        /// </summary>
        public bool Active {
            get {
                return active;
            }
            set {
                active = value;

                if (active) {
                    fillColor = activeFillColor;
                    lineColor = activeLineColor;
                } else {
                    fillColor = inactiveFillColor;
                    lineColor = inactiveLineColor;
                }

                Invalidate();
            }
        }

        /// <summary>
        /// Gates only right-click range selection; left clicks still move the anchor while it is
        /// off.
        /// </summary>
        public bool RangeSelectEnabled {
            get {
                return rangeSelectEnabled;
            }
            set {
                rangeSelectEnabled = value;
            }
        }

        /// <summary>
        /// Selection is handled on MouseDown, so it changes on press; MouseUp only raises Released.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SequenceStrip
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = StringTable.GetString454();
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.myClick);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.myMouseUp);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Outline-only form: drawColor is false, so the color argument is ignored and only the
        /// lines, the optional hatch and the Base shading are drawn.
        /// </summary>
        private void drawTestCell(SegmentKind kind, int cx, bool drawBlackBackground, Graphics g) {
            drawTestCell(kind, cx, Color.Black, false, drawBlackBackground, g);
        }

        /// <summary>
        /// Draws one cell at x = cx, 20 pixels tall, with the notch line at y 9. With drawColor it
        /// fills the cell's area with c, or with inactiveFillColor when the strip is not Active;
        /// the brush and pen are created and disposed per call.
        /// </summary>
        private void drawTestCell(SegmentKind kind, int cx, Color c, bool drawColor, bool isFirstLine, Graphics g) {
            Brush b = new SolidBrush(fillColor);
            Pen p = new Pen(lineColor);

            if (drawColor) {
                if (!Active)
                    c = inactiveFillColor;

                b.Dispose();
                b = new SolidBrush(c);
            }

            switch (kind) {
                case SegmentKind.Open:
                    g.DrawLine(p, cx, 0, cx, 20);
                    g.DrawLine(p, cx, 20, 8 + cx, 20);
                    g.DrawLine(p, 8 + cx, 20, 8 + cx, 9);
                    // Open's upper part ends 8 - unit from cx: at cx 16 the notch spans x 21.33 to
                    // 24, leaving room for the upper cell drawn from 21.33.
                    g.DrawLine(p, 8 - unit + cx, 9, 8 + cx, 9);
                    g.DrawLine(p, 8 - unit + cx, 0, 8 - unit + cx, 9);

                    if (isFirstLine) {
                        // Light gray on a fully transparent background, so whatever is under the
                        // hatch still shows between its dots.
                        HatchBrush hb = new HatchBrush(HatchStyle.Percent20, Color.LightGray, Color.FromArgb(0, 0, 0, 0));
                        g.FillRectangle(hb, cx + 1, 0, unit + unit - 1, 20);
                        g.FillRectangle(hb, cx + 1, 9, 7, 11);
                        hb.Dispose();
                    }

                    if (drawColor) {
                        // Two rectangles cover the narrow top part and the full-width bottom below
                        // y 9.
                        g.FillRectangle(b, cx, 0, unit + unit, 20);
                        g.FillRectangle(b, cx, 9, 8, 11);
                    }

                    break;

                case SegmentKind.Split:
                    // Split's top part runs from cx + unit to cx + 2 * unit, one unit wide, with
                    // upper cells on each side.
                    g.DrawLine(p, cx + unit, 0, cx + unit, 9);
                    g.DrawLine(p, cx + unit + unit, 0, cx + unit + unit, 9);
                    g.DrawLine(p, cx, 9, cx + unit, 9);
                    g.DrawLine(p, cx + unit + unit, 9, cx + unit + unit + unit, 9);
                    g.DrawLine(p, cx, 9, cx, 20);
                    g.DrawLine(p, cx + 8, 9, cx + 8, 20);
                    g.DrawLine(p, cx, 20, 8 + cx, 20);

                    if (drawColor) {
                        g.FillRectangle(b, cx + unit, 0, unit, 20);
                        g.FillRectangle(b, cx, 9, 8, 11);
                    }

                    break;
                case SegmentKind.Close:
                    // Close's top part runs from cx + unit to the right edge at cx + 8.
                    g.DrawLine(p, cx, 9, cx, 20);
                    g.DrawLine(p, cx, 20, 8 + cx, 20);
                    g.DrawLine(p, cx + 8, 20, cx + 8, 0);
                    g.DrawLine(p, cx, 9, cx + unit, 9);
                    g.DrawLine(p, cx + unit, 0, cx + unit, 9);

                    if (drawColor) {
                        g.FillRectangle(b, cx + unit, 0, unit + unit, 20);
                        g.FillRectangle(b, cx, 9, 8, 11);
                    }

                    break;
                case SegmentKind.Base:
                    if (drawColor) {
                        // Spans x from cx + 5.33 to cx + 10.67 and y from 0 to 9, so it straddles
                        // the boundary at cx + 8 and fits the notches of both neighbours.
                        g.FillRectangle(b, unit + unit + cx, 0, unit + unit, 9);
                    } else {
                        // Without drawColor, a translucent black layer darkens the upper cell; in
                        // drawCells this runs after the fills, so it also tints a colored upper
                        // cell.
                        SolidBrush sb = new SolidBrush(Color.FromArgb(64, 0, 0, 0));
                        g.FillRectangle(sb, unit + unit + cx, 0, unit + unit, 9);
                        sb.Dispose();
                    }

                    break;
            }
            b.Dispose();
            p.Dispose();
        }

        /// <summary>
        /// Picks the row by y: at y 9 or more only wide cells are searched, above that only upper
        /// cells. Ranges are inclusive at both ends and the loop stops at the first match, so x 8
        /// in the lower row goes to the cell at x 0, not the one at 8.
        /// </summary>
        private void myClick(object sender, MouseEventArgs e) {
            if (e.Y >= 9) {
                for (int i = 0; i < Cells.Length; i++) {
                    if (!Cells[i].IsEnabled && e.X >= Cells[i].Total && e.X <= Cells[i].Total + 8) {
                        if (e.Button == MouseButtons.Left) {
                            for (int c = 0; c < Selected.Length; c++) {
                                Selected[c] = false;
                            }

                            // A left click selects just this index and makes it the anchor for
                            // later range clicks.
                            Selected[Cells[i].Count] = true;
                            anchorIndex = Cells[i].Count;

                            if (Activated != null) {
                                Activated();
                            }

                            if (SelectionChanged != null) {
                                SelectionChanged(this, Cells[i].Count);
                            }
                        }

                        // A right click needs a prior left click, and the anchor itself does not
                        // move.
                        if (e.Button == MouseButtons.Right && rangeSelectEnabled && anchorIndex >= 0) {
                            int c = Cells[i].Count;

                            for (int k = 0; k < Selected.Length; k++) {
                                Selected[k] = false;
                            }

                            // With anchor 40, a click on 36 selects 36 to 40 and a click on 45
                            // selects 40 to 45; both ends are included.
                            if (anchorIndex > c) {
                                for (int k = c; k <= anchorIndex; k++) {
                                    Selected[k] = true;
                                }
                            } else {
                                for (int k = c; k >= anchorIndex; k--) {
                                    Selected[k] = true;
                                }
                            }

                            if (Activated != null) {
                                Activated();
                            }

                            if (SelectionChanged != null) {
                                SelectionChanged(this, Cells[i].Count);
                            }
                        }

                        Invalidate();
                        break;
                    }
                }
            } else {
                for (int i = 0; i < Cells.Length; i++) {
                    // Total for an upper cell is the wide cell's x + 2, so the cell at 0 answers x
                    // 2 to 10. A click above y 9 outside every such range selects nothing.
                    if (Cells[i].IsEnabled && e.X >= Cells[i].Total && e.X <= Cells[i].Total + 8) {
                        if (e.Button == MouseButtons.Left) {
                            for (int c = 0; c < Selected.Length; c++) {
                                Selected[c] = false;
                            }

                            Selected[Cells[i].Count] = true;
                            anchorIndex = Cells[i].Count;

                            if (Activated != null) {
                                Activated();
                            }

                            if (SelectionChanged != null) {
                                SelectionChanged(this, Cells[i].Count);
                            }
                        }

                        if (e.Button == MouseButtons.Right && rangeSelectEnabled && anchorIndex >= 0) {
                            int c = Cells[i].Count;

                            for (int k = 0; k < Selected.Length; k++) {
                                Selected[k] = false;
                            }

                            if (anchorIndex > c) {
                                for (int k = c; k <= anchorIndex; k++) {
                                    Selected[k] = true;
                                }
                            } else {
                                for (int k = c; k >= anchorIndex; k--) {
                                    Selected[k] = true;
                                }
                            }

                            if (Activated != null) {
                                Activated();
                            }

                            if (SelectionChanged != null) {
                                SelectionChanged(this, Cells[i].Count);
                            }
                        }

                        Invalidate();
                        break;
                    }
                }
            }

            // Repaints even when no cell was hit or another mouse button was used.
            Invalidate();
        }

        private void myMouseUp(object sender, MouseEventArgs e) {
            if (Released != null) {
                Released(this, 0);
            }
        }

        /// <summary>
        /// components is disposed only when disposing is true, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
