/*
 * Draws a SampleTrack as a line graph, one sample per pixel column, with a start line, a selection
 * marker and a scrollbar. The first visible sample is Off plus ScrollOffset: middle-button panning
 * changes Off, and a timer derives ScrollOffset from the scrollbar position. Left-button presses
 * and drags set ViewStart, right-button ones set the marker behind SelectedIndex, and each change
 * raises ViewChanged through DoCallback and triggers a repaint. Draw runs from OnPaint on the
 * control's thread, paints samples up to the marker in teal and those after it in black over a
 * dark shadow, and updates four status labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Text;

namespace App.Choices
{
    /// <summary>
    /// Diese Komponente zeigt eine Wellenform als Steuerelement 
    /// </summary>
    public class WaveformViewer: UserControl
    {
        #region "Falgs"

        /// <summary>
        /// Sample count added to Off from the scrollbar position; OnTimer sets it, and only when
        /// the track is longer than the control is wide.
        /// </summary>
        public int ScrollOffset = 0;

       
        #endregion

        #region "Callbacks"
        public delegate void ViewChangedHandler(WaveformViewer kp);
        /// <summary>
        /// Raised after clicks, pans and drags. A single click with a loaded track can raise it
        /// twice: once for the sampled magnitude and once for the button.
        /// </summary>
        public event ViewChangedHandler ViewChanged;
        #endregion

        public SampleTrack Track
        {
            get
            {
                return _WaveForm;
            }
            set
            {
                _WaveForm = value;                
            }
        }

        int _StartMarker = 0;
        public int ViewStart
        {
            get
            {
                return _StartMarker;
            }
            set
            {
                _StartMarker = value;
            }
        }

        /// <summary>
        /// Pan offset in samples; middle-button dragging keeps it between 0 and the track's sample
        /// count.
        /// </summary>
        int Off = 0;
        public int ViewOffset
        {
            get
            {
                return Off;
            }
            set
            {
                Off = value;
            }
        }

        /// <summary>
        /// Sample index of the red marker; right-button input clamps it to the last sample index.
        /// </summary>
        private int _ActualMarker = 0;
        private int ActualMarker
        {
            get
            {
                return _ActualMarker;
            }
            set
            {
                _ActualMarker = value;               
            }
        }

        public int SelectedIndex
        {
            get
            {
                return ActualMarker;
            }
            set
            {
                ActualMarker = value;               
            }
        }


        /// <summary>
        /// initialisiert diese instanz
        /// </summary>
        public WaveformViewer()
        {            
            InitializeComponent();
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        SampleTrack _WaveForm;
       
        MouseButtons actbut;
        bool Panning = false;
        /// <summary>
        /// The sample value under the pointer at the last mouse press, shown in lblMagnitude.
        /// </summary>
        float Magnitude;

        private void Draw(Graphics g)
        {
            Pen p = new Pen(Color.FromArgb(64, 192, 192), 1);
            Pen pg = new Pen(Color.Lime, 1);
            Pen pr = new Pen(Color.Red, 1);
            Pen gray = new Pen(Color.FromArgb(224, 224, 224), 1);
            Pen shadow = new Pen(Color.FromArgb(32, 64, 64), 3);
            Pen black = new Pen(Color.Black, 1);
            // Center is half the height after integer division, so a 150 pixel tall control gives
            // 75.
            float Center = this.Height / 2;
            int Offset = this.Off + ScrollOffset;
            g.DrawLine(gray, 0, (int)Center, this.Width, (int)Center);
            
            if (Track != null)
            {
                bool Overlap = false;
                // Screen column x − Offset shows sample x, so the loop covers one sample per pixel
                // of width.
                for (int x = Offset; x < this.Width + Offset; x++)
                {
                    // Each step draws from sample x to x + 1, so the loop stops one short of the
                    // last sample and marks the end of data with a red line unless the marker line
                    // was already drawn; the labels below are still updated.
                    if (x >= Track.Samples.Count-1)
                    {
                        if (!Overlap)
                        {
                            g.DrawLine(pr, x - Offset, 0, x - Offset, this.Height);
                        }                                                                                                  
                        break;                       
                    }

                    float p1 = Track.Samples[x];
                    float p2 = Track.Samples[x + 1];
                    p1++;
                    // A sample s is drawn at y = (s + 1) × Center. With Center 75, -1 lands at the
                    // top, 0 on the centre line, 0.5 at 112.5 and 1 at 150, so positive values
                    // plot downward.
                    p1 *=Center;
                    p2++;
                    p2 *= Center;

                    // The green start line is drawn only when the marker lies beyond ViewStart.
                    if ( (x == ViewStart) && (ActualMarker > ViewStart) )
                    {
                        g.DrawLine(pg, x - Offset, 0, x - Offset, this.Height);
                    }

                    if (x == ActualMarker)
                    {
                        Overlap = true;
                        g.DrawLine(pr, x - Offset, 0, x - Offset, this.Height);
                    }
                    // Samples after the marker get a 3 pixel shadow under a black line; the marker
                    // sample and those before it use the thin teal pen.
                    if (x> ActualMarker )
                    {
                        g.DrawLine(shadow, x - Offset, p1, x + 1 - Offset, p2);
                        g.DrawLine(black, x - Offset, p1, x + 1 - Offset, p2);
                    }
                    else
                    {
                        g.DrawLine(p, x - Offset, p1, x + 1 - Offset, p2);       
                    }
                    
                }

                                                              
            }
            lblOffset.Text = StringTable.GetString460() + Off.ToString();
            lblWidth.Text = StringTable.GetString461() + ScrollOffset.ToString();
            lblMagnitude.Text = StringTable.GetString462() + Magnitude.ToString(StringTable.GetString463());
            // The marker label shows the marker relative to Off, without ScrollOffset, and never
            // below zero.
            int de = ActualMarker - Off;
            if (de < 0)
            {
                de = 0;
            }
            lblMarker.Text = StringTable.GetString464() + de.ToString();
            p.Dispose();
            pg.Dispose();
            pr.Dispose();
            gray.Dispose();
            shadow.Dispose();
            black.Dispose();
           
        }

    

        private void Round( object sender,EventArgs e)
        {
        }

        private void Initialized(object sender, EventArgs e)
        {
          
        }

        public override void Refresh()
        {
            
            base.Refresh();
        }

        delegate void ViewPaintHandler(Graphics g);
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);           
            if (this.IsHandleCreated)
            {
                this.Invoke(new ViewPaintHandler(Draw), new object[] { e.Graphics });
            }
        }

        /// <summary>
        /// Führt den Callback aus.
        /// </summary>
        void DoCallback()
        {
            if (ViewChanged != null)
            {
                ViewChanged(this);
            }
        }

             
        private void usMouseDown(object sender, MouseEventArgs e)
        {
            if (Track != null)
            {
                actbut = e.Button;
                // The magnitude is read only when the clicked sample exists. actbut records a
                // button only when a track is loaded, so the left and right drag branches in
                // usMouseMove follow only a press made with a track present.
                if (e.X + Off + ScrollOffset < Track.Samples.Count)
                {
                    Magnitude = Track.Samples[e.X + Off + ScrollOffset];
                    DoCallback();
                }
            }            
            else
            {
                actbut = MouseButtons.None;
            }
            if(e.Button == MouseButtons.Left)
            {
                // ViewStart takes the clicked sample index as it is; only the right-button marker
                // is clamped to the track.
                ViewStart = (e.X + Off + ScrollOffset);
                DoCallback();
            }
            if (e.Button == MouseButtons.Right)
            {
                ActualMarker = (e.X + Off + ScrollOffset);
                if (Track != null && ActualMarker >= Track.Samples.Count)
                {
                    ActualMarker = Track.Samples.Count - 1;
                }
                DoCallback();
            }
            if (e.Button == MouseButtons.Middle)
            {
                Panning = true;
                // Remembers the press X so that each move pans by the distance since the last
                // position.
                ClickPos = e.X;
                DoCallback();
            }
            this.Invalidate();

        }

        private void usMouseUp(object sender, MouseEventArgs e)
        {
            Panning = false;
            actbut = MouseButtons.None;
        }

        private void useMouseLeave(object sender, EventArgs e)
        {
            Panning = false;
            // Leaving the control ends any pan or drag, just as releasing the button does.
            actbut = MouseButtons.None;
        }

      
        int ClickPos;
        private void usMouseMove(object sender, MouseEventArgs e)
        {
            if (Panning)
            {
                int d = e.X - ClickPos;
                // Dragging right gives a positive d and lowers Off, so the waveform follows the
                // pointer; Off is then held between 0 and the sample count.
                Off -= d;
                if (Track != null && Off >= Track.Samples.Count)
                {
                    Off = Track.Samples.Count;
                }
                if (Off < 0)
                {
                    Off = 0;
                }
                
                ClickPos = e.X;
                
                // Refresh repaints at once instead of waiting for an invalidated paint, so the
                // view keeps up with the drag.
                this.Refresh();
                
                DoCallback();
            }
            if (actbut == MouseButtons.Left)
            {
                ViewStart = (e.X + Off + ScrollOffset);                
                this.Refresh();
                DoCallback();
            }
            if (actbut == MouseButtons.Right)
            {
                ActualMarker = (e.X + Off + ScrollOffset);
                // The clamp keeps the marker on the last existing sample, for example index 999
                // for 1000 samples.
                if(ActualMarker >= Track.Samples.Count)
                {
                    ActualMarker = Track.Samples.Count - 1;
                }
                this.Refresh();
                DoCallback();
            }
        }

        private void usValueChanged(object sender, ScrollEventArgs e)
        {            
        }

        public void ResetView()
        {
            if(this.IsHandleCreated)
            {
                // Invoke runs ResetV on the control's thread, and only once a handle exists.
                this.Invoke(new MethodInvoker(ResetV));
            }            
        }

        void ResetV()
        {
            scrollbar.Value = 0;
            // Setting the scrollbar to 0 lets the next timer tick reset ScrollOffset, provided the
            // track is longer than the control is wide.
            ViewStart = 0;
        }

        int lasts;
        private void OnTimer(object sender, EventArgs e)
        {
            // The scrollbar is polled on each tick, and it is acted on only when its value differs
            // from the last one seen.
            if (lasts != scrollbar.Value)
            {
                lasts = scrollbar.Value;
                if (Track != null)
                {
                    int max = Track.Samples.Count - this.Width;
                    if (max >0)
                    {
                        // Maps scrollbar position 0 to 10000 linearly onto 0 to max. A track of
                        // 20605 samples in a 605 pixel wide control gives max 20000, and position
                        // 5000 gives ScrollOffset 10000.
                        double min = (double)max / (double)scrollbar.Maximum * (double)scrollbar.Value;
                        ScrollOffset = (int)min;
                        Refresh();
                    }

                }
            }
        }

        /// <summary>
        /// Entsorgen.
        /// </summary>
        /// <param name="disposing">Managed elemente mit entsorgen.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
           
        }



        #region "Component Designer generated code"

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblOffset = new System.Windows.Forms.Label();
            this.lblMagnitude = new System.Windows.Forms.Label();
            this.scrollbar = new System.Windows.Forms.HScrollBar();
            this.lblWidth = new System.Windows.Forms.Label();
            this.tmrRes = new System.Windows.Forms.Timer(this.components);
            this.lblMarker = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblOffset
            // 
            this.lblOffset.AutoSize = true;
            this.lblOffset.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblOffset.Location = new System.Drawing.Point(3, 0);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(113, 13);
            this.lblOffset.TabIndex = 0;
            this.lblOffset.Text = "Offset: 0             ";
            // 
            // lblMagnitude
            // 
            this.lblMagnitude.AutoSize = true;
            this.lblMagnitude.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblMagnitude.Location = new System.Drawing.Point(173, 0);
            this.lblMagnitude.Name = "lblMagnitude";
            this.lblMagnitude.Size = new System.Drawing.Size(94, 13);
            this.lblMagnitude.TabIndex = 1;
            this.lblMagnitude.Text = "Range: 0             ";
            // 
            // scrollbar
            // 
            this.scrollbar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.scrollbar.Location = new System.Drawing.Point(0, 131);
            this.scrollbar.Maximum = 10000;
            this.scrollbar.Name = "scrollbar";
            this.scrollbar.Size = new System.Drawing.Size(605, 19);
            this.scrollbar.TabIndex = 2;
            this.scrollbar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.usValueChanged);
            // 
            // lblWidth
            // 
            this.lblWidth.AutoSize = true;
            this.lblWidth.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblWidth.Location = new System.Drawing.Point(336, 0);
            this.lblWidth.Name = "lblWidth";
            this.lblWidth.Size = new System.Drawing.Size(87, 13);
            this.lblWidth.TabIndex = 3;
            this.lblWidth.Text = "Länge: 0             ";
            // 
            // tmrRes
            // 
            this.tmrRes.Enabled = true;
            this.tmrRes.Tick += new System.EventHandler(this.OnTimer);
            // 
            // lblMarker
            // 
            this.lblMarker.AutoSize = true;
            this.lblMarker.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.lblMarker.Location = new System.Drawing.Point(484, 0);
            this.lblMarker.Name = "lblMarker";
            this.lblMarker.Size = new System.Drawing.Size(108, 13);
            this.lblMarker.TabIndex = 4;
            this.lblMarker.Text = "Markerlänge: 0            ";
            // 
            // WaveFormControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.lblMarker);
            this.Controls.Add(this.lblWidth);
            this.Controls.Add(this.scrollbar);
            this.Controls.Add(this.lblMagnitude);
            this.Controls.Add(this.lblOffset);
            this.Name = "WaveFormControl";
            this.Size = new System.Drawing.Size(605, 150);
            this.Load += new System.EventHandler(this.Initialized);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.usMouseDown);
            this.MouseLeave += new System.EventHandler(this.useMouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.usMouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.usMouseUp);
            this.Resize += new System.EventHandler(this.Round);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblMagnitude;
        private System.Windows.Forms.Label lblOffset;
        private System.Windows.Forms.HScrollBar scrollbar;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Timer tmrRes;
        private System.Windows.Forms.Label lblMarker;
        #endregion
    }
}
