/*
 * Draws a rotary knob whose 0 to 255 value the user changes by dragging the mouse vertically over
 * the control. Mouse down records the pointer's Y. Each move while the button is held shifts the
 * value by the vertical distance, clamps it, raises ValueChanged and invalidates. OnPaint then
 * runs Draw, which paints the knob body and a value arc whose angle follows Value, and positions
 * two child labels for the caption and the number. Setting Label, OffsetX, Value, Diameter or
 * Active repaints the control.
 */
using NAudio.Wave;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace App.Choices
{
    /// <summary>
    /// Diese Komponente zeigt ein Poti als Steuerelement 
    /// </summary>
    public class KnobControl: UserControl
    {
        #region "Callbacks"
        public delegate void ValueChangedHandler();
        /// <summary>
        /// Raised on every mouse move while the button is held, even when the value is already at a
        /// limit and does not change.
        /// </summary>
        public event ValueChangedHandler ValueChanged;
        #endregion

        #region "Initialize"

        public KnobControl()
        {
            InitializeComponent();
            // Double buffering with all painting done in WM_PAINT avoids flicker while dragging,
            // and ResizeRedraw repaints the whole control when its size changes.
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
       
        }
        #endregion

        string _Text = string.Empty;

        public string Label
        {
            get
            {
                return _Text;
            }
            set
            {
                if (value != null)
                {
                    _Text = value;
                }
                else _Text = string.Empty;
                Invalidate();
            }
        }

        int _OffsetX;
        public int OffsetX
        {
            get
            {
                return _OffsetX;
            }
            set
            {
                _OffsetX = value;
                Invalidate();
            }
        }

        int _Value;
        public int Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // The setter stores any integer without clamping; only mouse dragging keeps _Value
                // within 0 to 255, the range Draw's angle mapping scales from.
                _Value = value;
                Invalidate();
            }
        }
        private void OnLoad(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The knob is drawn 15 pixels down so that it sits below lblText, which is placed at the
        /// top-left corner.
        /// </summary>
        int _OffsetY = 15;
        int _Diameter = 30;

        /// <summary>
        /// Draw passes _Diameter as the ellipse width and height, so it is the knob's diameter in
        /// pixels, never below 20.
        /// </summary>
        public int Diameter
        {
            get
            {
                return _Diameter; 
            }
            set
            {
                if (value < 20)
                {
                    _Diameter = 20;
                    Invalidate();
                    return;
                }
                _Diameter = value;
                Invalidate();
            }
        }

        bool _ActiveColors = false;
        Color LineColor = Color.DimGray;
        Color OutlineColor = Color.DimGray;

        public bool Active
        {
            get
            {
                return _ActiveColors;
            }
            set
            {
                _ActiveColors = value;
                // Active recolours two pens: the wide value arc turns purple and the rim ellipse
                // turns black; when inactive, both are dim gray.
                if (_ActiveColors)
                {                   
                    OutlineColor = Color.Purple;                    
                    LineColor = Color.Black;
                }
                else
                {                    
                    OutlineColor = Color.DimGray;
                    LineColor = Color.DimGray;
                }
                Invalidate();
            }
        }

        private void Draw(Graphics g)
        {            
            Pen p= new Pen(LineColor, 2);
            Pen p2 = new Pen(OutlineColor, 10);
            g.FillEllipse(Brushes.LightGray, 0 + _OffsetX, 0 + _OffsetY, _Diameter, _Diameter);
            g.DrawEllipse(p, 0 + _OffsetX, 0 + _OffsetY, _Diameter, _Diameter);
            Pen p3 = new Pen(Color.FromArgb(255, 96, 96, 96), 2);
            g.DrawEllipse(p3, 0 + _OffsetX+1, 0 + _OffsetY+1, _Diameter-2, _Diameter-2);
                                     
            double value = Value;
            // Value 0 to 255 is scaled to 0 to 290 degrees and offset by 118, so the 20 degree arc
            // marker starts between 118 and 408 degrees. For Value 128, 128 × 290 / 255 ≈ 145.6
            // truncates to 145, giving a start angle of 263.
            value*= (double)290/(double)255;
            g.DrawArc(p2, 5+_OffsetX, 5 + _OffsetY, _Diameter - 10, _Diameter - 10, (int)value + 118, 20);
            int w = _Diameter / 2 + _OffsetX;
            // Centres the number label under the knob. With Diameter 30, OffsetX 0 and a label 13
            // pixels wide, x = 15 − 6 = 9 and y = 30 + 10 + 15 = 55.
            w -= lblVal.Width / 2;
            lblVal.Location = new System.Drawing.Point(w, _Diameter + 10 + _OffsetY );
            lblVal.Text = Value.ToString();
            lblText.Text = _Text;
            p.Dispose();
            p2.Dispose();
            p3.Dispose();
        }

        delegate void KnobPaintHandler(Graphics g);
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (this.IsHandleCreated)
            {
                // Draw runs through Invoke on the control's own thread; the handle check matters
                // because Invoke needs an existing window handle.
                this.Invoke(new KnobPaintHandler(Draw), new object[] { e.Graphics });                            
            }                         
        }

        int LastMouseButtonValue;
        private void usMouseDown(object sender, MouseEventArgs e)
        {
            LastMouseButtonValue = e.Y;
            MouseIsDown = true;
           
        }

        bool MouseIsDown = false;
        private void usMouseUp(object sender, MouseEventArgs e)
        {
            MouseIsDown = false;
        }

        private void usMouseMove(object sender, MouseEventArgs e)
        {
            if (MouseIsDown)
            {
                // Moving up gives a negative d and raises the value by one unit per pixel. A drag
                // from Y 50 to Y 40 adds 10, and the result is clamped to 0 to 255.
                int d = e.Y - this.LastMouseButtonValue;
                _Value -= d;
                if (_Value < 0)
                {
                    _Value = 0;
                }
                if (_Value > 255)
                {
                    _Value = 255;
                }
                // Resetting the reference Y makes each move apply only the distance since the
                // previous move.
                LastMouseButtonValue = e.Y;
                if(ValueChanged!=null)
                {
                    ValueChanged();
                }
                Invalidate();
                
            }
          
        }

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
            this.lblVal = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.SuspendLayout();
            
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(13, 13);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "";
            // 
            // lblVal
            // 
            this.lblVal.AutoSize = true;
            this.lblVal.Location = new System.Drawing.Point(6, 36);
            this.lblVal.Name = "lblVal";
            this.lblVal.Size = new System.Drawing.Size(13, 13);
            this.lblVal.TabIndex = 0;
            this.lblVal.Text = "";
            // 
            // NaudioPoti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblVal);
            this.Name = "NaudioPoti";
            this.Load += new System.EventHandler(this.OnLoad);

            this.MouseDown += new MouseEventHandler(this.usMouseDown);
            this.MouseMove += new MouseEventHandler(this.usMouseMove);

            this.MouseUp += new MouseEventHandler(this.usMouseUp);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label lblVal;
        private System.Windows.Forms.Label lblText;
        #endregion

    }
}
