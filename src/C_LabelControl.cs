/*
 * A DevExpress label that sizes itself horizontally to its text, draws a simple border in the
 * system scrollbar color, and counts how many times it has been painted.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System.Windows.Forms;

namespace AutoUpdate
{
    public class C_LabelControl : LabelControl
    {
        /// <summary>
        /// Starts at zero and grows by one on each Paint event.
        /// </summary>
        private int _iPaintCount;

        public C_LabelControl()
        {
            base.AutoSizeMode = LabelAutoSizeMode.Horizontal;
            base.BorderStyle = BorderStyles.Simple;
            base.Appearance.BorderColor = System.Drawing.SystemColors.ScrollBar;
            this.Paint += new System.Windows.Forms.PaintEventHandler(C_LabelControl_Paint);
        }

        void C_LabelControl_Paint(object sender, PaintEventArgs e)
        {
            _iPaintCount++;
        }

        public void _UsGet()
        {

        }

        public void _UsSet()
        {
        }

    }
}
