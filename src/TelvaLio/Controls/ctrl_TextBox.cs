/*
 * Shows a hint label over a text box while the box is empty and unfocused. The label is docked to
 * fill the box, and the InnerText properties forward styling to that label. Focus events hide or
 * show it. Assigning Text through this class also sets its visibility.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TelvaLio.Controls
{
    public partial class ctrl_TextBox : TextBox
    {
        public Color InnerTextColor { get { return lbl_InnerText.ForeColor; } set { lbl_InnerText.ForeColor = value; } }
        public Font InnerTextFont { get { return lbl_InnerText.Font; } set { lbl_InnerText.Font = value; } }
        public Image InnerTextImage { get { return lbl_InnerText.Image; } set { lbl_InnerText.Image = value; } }
        public ContentAlignment InnerTextImageAlign { get { return lbl_InnerText.ImageAlign; } set { lbl_InnerText.ImageAlign = value; } }
        public ContentAlignment InnerTextAlign { get { return lbl_InnerText.TextAlign; } set { lbl_InnerText.TextAlign = value; } }
        public string InnerText { get { return lbl_InnerText.Text; } set { lbl_InnerText.Text = value; } }

        /// <summary>
        /// Setting the color paints the label and the box alike so the hint blends in. This is a
        /// new member, so an assignment made through a TextBox-typed reference skips the label.
        /// </summary>
        public new Color BackColor
        {
            get { return base.BackColor;}
            set { lbl_InnerText.BackColor = base.BackColor = value; }
        }
        public new string Text
        {
            get { return base.Text; }
            set
            {
                // Assigns, then shows the hint only for null or empty text outside the focused
                // box (OnGotFocus hides it there); typed text never passes through here.
                lbl_InnerText.Visible = string.IsNullOrEmpty(base.Text = value) && !Focused;
            }
        }
        
        public ctrl_TextBox()
        {
            InitializeComponent();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            lbl_InnerText.Visible = false;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // The hint returns only when the box is left empty; for example, typing "a" and
            // deleting it before leaving shows it again.
            lbl_InnerText.Visible = Text == string.Empty;
        }

        /// <summary>
        /// The label covers the box and catches clicks. Focus raises OnGotFocus, which then hides
        /// the label.
        /// </summary>
        private void lbl_InnerText_Click(object sender, EventArgs e)
        {
            Focus();
        }
    }
}
