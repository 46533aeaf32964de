// Stand-in for DevExpress's XtraEditors (form, label, progress bar), built on System.Windows.Forms.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Center }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, Simple }
}

namespace DevExpress.XtraEditors
{
    public class XtraForm : Form
    {
    }

    /// <summary>Horizontal: the width follows the text. Vertical: the width stays and the height follows.</summary>
    public enum LabelAutoSizeMode { Horizontal, Vertical }

    public class AppearanceOptions
    {
        public bool UseBorderColor { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        public HorzAlignment HAlignment { get; set; }
    }

    public class LabelAppearance
    {
        private Color _BorderColor;
        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; Options.UseBorderColor = true; }
        }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    public class LabelControl : Control
    {
        private LabelAutoSizeMode _AutoSizeMode;
        private BorderStyles _BorderStyle;
        public LabelAppearance Appearance { get; } = new LabelAppearance();

        public LabelAutoSizeMode AutoSizeMode
        {
            get { return _AutoSizeMode; }
            set { _AutoSizeMode = value; FitToText(); }
        }

        public BorderStyles BorderStyle
        {
            get { return _BorderStyle; }
            set { _BorderStyle = value; FitToText(); Invalidate(); }
        }

        private TextFormatFlags Flags
        {
            get
            {
                TextFormatFlags f = TextFormatFlags.WordBreak;
                if (Appearance.Options.UseTextOptions && Appearance.TextOptions.HAlignment == HorzAlignment.Center)
                    f |= TextFormatFlags.HorizontalCenter;
                return f;
            }
        }

        private int Edge { get { return _BorderStyle == BorderStyles.Simple ? 1 : 0; } }

        private void FitToText()
        {
            if (_AutoSizeMode == LabelAutoSizeMode.Horizontal)
            {
                Size s = TextRenderer.MeasureText(Text, Font);
                Size = new Size(s.Width + 2 * Edge, s.Height + 2 * Edge);
            }
            else
            {
                Size s = TextRenderer.MeasureText(Text, Font, new Size(Width - 2 * Edge, int.MaxValue), Flags);
                Height = s.Height + 2 * Edge;
            }
        }

        protected override void OnTextChanged(System.EventArgs e) { FitToText(); Invalidate(); base.OnTextChanged(e); }
        protected override void OnResize(System.EventArgs e) { if (_AutoSizeMode == LabelAutoSizeMode.Vertical) FitToText(); Invalidate(); base.OnResize(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = new Rectangle(Edge, Edge, Width - 2 * Edge, Height - 2 * Edge);
            TextRenderer.DrawText(e.Graphics, Text, Font, r, ForeColor, Flags);
            if (_BorderStyle == BorderStyles.Simple)
                using (Pen p = new Pen(Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark))
                    e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
            base.OnPaint(e);
        }
    }

    public class ProgressBarProperties : ISupportInitialize
    {
        private readonly ProgressBar _Bar;
        internal ProgressBarProperties(ProgressBar bar) { _Bar = bar; }

        public int Step { get { return _Bar.Step; } set { _Bar.Step = value; } }
        public int Maximum { get { return _Bar.Maximum; } set { _Bar.Maximum = value; } }
        public int Minimum { get { return _Bar.Minimum; } set { _Bar.Minimum = value; } }
        /// <summary>
        /// Only stored here. DevExpress draws the percentage on the bar when this is true, but this
        /// control is a plain ProgressBar and never draws it.
        /// </summary>
        public bool PercentView { get; set; }

        /// <summary>
        /// Both do nothing in this stub, while DevExpress holds back updates between BeginInit and
        /// EndInit. Here each setter above applies at once.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class ProgressBarControl : ProgressBar
    {
        public ProgressBarProperties Properties { get; }
        public ProgressBarControl() { Properties = new ProgressBarProperties(this); }
    }
}
