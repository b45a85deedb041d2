/*
 * Builds a message-box style strip of dialog buttons, with an optional "don't show again"
 * checkbox. Setting Buttons picks which of the Ok, Abort, Retry, Ignore, Yes, No and Cancel
 * buttons and their 8-pixel separator panels are visible. It then sizes the container that holds
 * them and places it according to ButtonsAlignment. Inside the container every child is docked
 * left, and any visibility change reapplies a fixed child order so the visible ones line up in
 * message-box order. Resizing reruns the Buttons setter, and DefaultButton focuses a button based
 * on the Buttons value current at that moment, so set Buttons first.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

namespace TelvaLio.Controls
{
    /// <summary>
    /// Description of DialogButtons.
    /// </summary>
    public class ctrl_DialogButtons : UserControl
    {
        /// <summary>
        /// Horizontal placement of the buttons container: Center centers it in the control, Right
        /// keeps it 10 pixels from the right edge.
        /// </summary>
        public enum ButtonsAlignments
        {
            Center,
            Right,
        }

        private IContainer components;
        private CheckBox chk_DontShowAgain;
        private Panel pnl_ButtonsContainer;
        private Panel pnl_No;
        private Button btn_No;
        private Panel pnl_Yes;
        private Button btn_Yes;
        private Button btn_Ignore;
        private Panel pnl_Retry;
        private Button btn_Retry;
        private Panel pnl_Abort;
        private Button btn_Abort;
        private Panel pnl_Ok;
        public Button btn_Ok;
        public Button btn_Cancel;
        private Panel pnl_Top;

        /// <summary>
        /// Defaults to Center, so a control never given an alignment centers its buttons.
        /// </summary>
        private ButtonsAlignments m_ButtonsAlignment;
        /// <summary>
        /// Its zero default is MessageBoxButtons.OK; OnResize reapplies whatever is stored here
        /// through the Buttons setter.
        /// </summary>
        private MessageBoxButtons m_Buttons;
        private MessageBoxDefaultButton defaultButton;

        public ButtonsAlignments ButtonsAlignment
        {
            get { return m_ButtonsAlignment; }
            set
            {
                // Assigns and switches in one step. The container keeps its current width, so this
                // moves it horizontally and puts its bottom 10 pixels above the control's bottom:
                // with Height 70 and the 30-pixel container, y is 30.
                switch (m_ButtonsAlignment = value)
                {
                    case ButtonsAlignments.Center:
                        pnl_ButtonsContainer.SetBounds((Width - pnl_ButtonsContainer.Width) / 2, Height - pnl_ButtonsContainer.Height - 10,
                            pnl_ButtonsContainer.Width, pnl_ButtonsContainer.Height);
                        break;
                    case ButtonsAlignments.Right:
                        pnl_ButtonsContainer.SetBounds(Width - pnl_ButtonsContainer.Width - 10, Height - pnl_ButtonsContainer.Height - 10,
                            pnl_ButtonsContainer.Width, pnl_ButtonsContainer.Height);
                        break;
                }
            }
        }

        /// <summary>
        /// Null means the checkbox is hidden; a value means it is shown with that checked state.
        /// </summary>
        private bool? m_ShowAgain = null;
        public bool? ShowAgain
        {
            get { return m_ShowAgain; }
            set
            {
                m_ShowAgain = value;
                // Visibility follows HasValue, and Checked is only touched when there is a value,
                // so reading Value never happens on null.
                if ((chk_DontShowAgain.Visible = m_ShowAgain.HasValue))
                    chk_DontShowAgain.Checked = m_ShowAgain.Value;

                // 70 leaves room for the checkbox row and 50 drops it, matching MaximumSize and
                // MinimumSize. The height change raises OnResize, which repositions the buttons.
                Height = m_ShowAgain.HasValue ? 70 : 50;
            }
        }

        /// <summary>
        /// Toggles only the checkbox; unlike ShowAgain it changes neither the stored value nor the
        /// height.
        /// </summary>
        public bool IsCheckBoxShowAgainVisible { get { return chk_DontShowAgain.Visible; } set { chk_DontShowAgain.Visible = value; } }
        public MessageBoxButtons Buttons
        {
            get { return m_Buttons; }
            set
            {
                m_Buttons = value;

                // The Ok button and its separator set the widths used for every button. With the
                // designer sizes of 133 and 8, the three-button default is 133*3 + 8*2 = 415.
                int iWidthButton = btn_Ok.Width;
                int iWidthSepPanel = pnl_Ok.Width;

                int iNewPnlButtonsContainerWidth = iWidthButton * 3 + iWidthSepPanel * 2;

                // OK needs one button (133) and the two-button sets need 133*2 + 8 = 274;
                // AbortRetryIgnore and YesNoCancel keep the three-button default.
                switch (m_Buttons)
                {
                    case MessageBoxButtons.OK:
                        iNewPnlButtonsContainerWidth = iWidthButton;
                        break;
                    case MessageBoxButtons.OKCancel:
                    case MessageBoxButtons.YesNo:
                    case MessageBoxButtons.RetryCancel:
                        iNewPnlButtonsContainerWidth = iWidthButton * 2 + iWidthSepPanel;
                        break;
                }

                // A separator panel is shown only when a visible button follows it. In YesNo
                // pnl_No stays hidden because Cancel is hidden, while in YesNoCancel it separates
                // No from Cancel. Each change raises button_VisibleChanged.
                btn_Abort.Visible = pnl_Abort.Visible = (m_Buttons == MessageBoxButtons.AbortRetryIgnore);
                btn_Cancel.Visible = (m_Buttons == MessageBoxButtons.OKCancel
                    || m_Buttons == MessageBoxButtons.RetryCancel
                    || m_Buttons == MessageBoxButtons.YesNoCancel);
                btn_Ignore.Visible = (m_Buttons == MessageBoxButtons.AbortRetryIgnore);
                btn_Ok.Visible = (m_Buttons == MessageBoxButtons.OK
                    || m_Buttons == MessageBoxButtons.OKCancel);
                pnl_Ok.Visible = (m_Buttons == MessageBoxButtons.OKCancel);
                btn_Retry.Visible = pnl_Retry.Visible =
                    (m_Buttons == MessageBoxButtons.RetryCancel
                    || m_Buttons == MessageBoxButtons.AbortRetryIgnore);
                btn_Yes.Visible = btn_No.Visible = pnl_Yes.Visible =
                    (m_Buttons == MessageBoxButtons.YesNo
                    || m_Buttons == MessageBoxButtons.YesNoCancel);
                pnl_No.Visible = (m_Buttons == MessageBoxButtons.YesNoCancel);

                // Positions use the computed width, but the container is made 5 pixels wider.
                // Example: Width 1023 with OK only gives a centered x of (1023 - 133) / 2 = 445
                // and width 138, while right-aligned x is 1023 - 133 - 10 = 880.
                switch (m_ButtonsAlignment)
                {
                    case ButtonsAlignments.Center:
                        pnl_ButtonsContainer.SetBounds((Width - iNewPnlButtonsContainerWidth) / 2, Height - pnl_ButtonsContainer.Height - 10,
                            iNewPnlButtonsContainerWidth + 5, pnl_ButtonsContainer.Height);
                        break;
                    case ButtonsAlignments.Right:
                        pnl_ButtonsContainer.SetBounds(Width - iNewPnlButtonsContainerWidth - 10, Height - pnl_ButtonsContainer.Height - 10,
                            iNewPnlButtonsContainerWidth + 5, pnl_ButtonsContainer.Height);
                        break;
                }
            }
        }
        public MessageBoxDefaultButton DefaultButton
        {
            get { return defaultButton; }
            set
            {
                // Stored and returned as given, even when the current Buttons set has no button at
                // that position.
                defaultButton = value;
                // Button1, Button2 and Button3 map to positions in the visible set. Any value
                // without a case falls back to the first button, and for OK the value is ignored.
                // Setting Buttons later does not move the selection.
                switch (m_Buttons)
                {
                    case MessageBoxButtons.OK:
                        btn_Ok.Select();
                        break;
                    case MessageBoxButtons.OKCancel:
                        switch (defaultButton)
                        {
                            case MessageBoxDefaultButton.Button2:
                                btn_Cancel.Select();
                                break;
                            default:
                                btn_Ok.Select();
                                break;
                        }
                        break;
                    case MessageBoxButtons.AbortRetryIgnore:
                        switch (defaultButton)
                        {
                            case MessageBoxDefaultButton.Button2:
                                btn_Retry.Select();
                                break;
                            case MessageBoxDefaultButton.Button3:
                                btn_Ignore.Select();
                                break;
                            default:
                                btn_Abort.Select();
                                break;
                        }
                        break;
                    case MessageBoxButtons.RetryCancel:
                        switch (defaultButton)
                        {
                            case MessageBoxDefaultButton.Button2:
                                btn_Cancel.Select();
                                break;
                            default:
                                btn_Retry.Select();
                                break;
                        }
                        break;
                    case MessageBoxButtons.YesNo:
                        switch (defaultButton)
                        {
                            case MessageBoxDefaultButton.Button2:
                                btn_No.Select();
                                break;
                            default:
                                btn_Yes.Select();
                                break;
                        }
                        break;
                    case MessageBoxButtons.YesNoCancel:
                        switch (defaultButton)
                        {
                            case MessageBoxDefaultButton.Button2:
                                btn_No.Select();
                                break;
                            case MessageBoxDefaultButton.Button3:
                                btn_Cancel.Select();
                                break;
                            default:
                                btn_Yes.Select();
                                break;
                        }
                        break;
                }
            }
        }
        public bool EnabledOkButton { get { return btn_Ok.Enabled; } set { btn_Ok.Enabled = value; } }

        #region Construction

        public ctrl_DialogButtons()
        {
            InitializeComponent();

            // DesignMode is not yet set while a constructor runs, so the LicenseManager check is
            // what keeps the designer from calling Rosetta. There the '#'-prefixed placeholder
            // texts stay.
            if (!DesignMode && LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                btn_Abort.Text = Rosetta.GetMessage(113);
                btn_Cancel.Text = Rosetta.GetMessage(1);
                btn_Ignore.Text = Rosetta.GetMessage(115);
                btn_Ok.Text = Rosetta.GetMessage(0);
                btn_Retry.Text = Rosetta.GetMessage(114);
                btn_Yes.Text = Rosetta.GetMessage(116);
                btn_No.Text = Rosetta.GetMessage(117);
                chk_DontShowAgain.Text = Rosetta.GetMessage(44);   // Don't show this again
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every button and separator is docked left inside pnl_ButtonsContainer and wired to
        /// button_VisibleChanged. The layout arithmetic in Buttons and ButtonsAlignment works from
        /// the 30-pixel-high container and the 1023 x 70 control.
        /// </summary>
        private void InitializeComponent()
        {
            chk_DontShowAgain = new CheckBox();
            pnl_ButtonsContainer = new Panel();
            btn_Cancel = new Button();
            pnl_No = new Panel();
            btn_No = new Button();
            pnl_Yes = new Panel();
            btn_Yes = new Button();
            btn_Ignore = new Button();
            pnl_Retry = new Panel();
            btn_Retry = new Button();
            pnl_Abort = new Panel();
            btn_Abort = new Button();
            pnl_Ok = new Panel();
            btn_Ok = new Button();
            pnl_Top = new Panel();
            pnl_ButtonsContainer.SuspendLayout();
            SuspendLayout();
            // 
            // chk_DontShowAgain
            // 
            chk_DontShowAgain.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            chk_DontShowAgain.AutoSize = true;
            chk_DontShowAgain.BackColor = Color.White;
            chk_DontShowAgain.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            chk_DontShowAgain.Location = new Point(14, 3);
            chk_DontShowAgain.Margin = new Padding(4);
            chk_DontShowAgain.Name = "chk_DontShowAgain";
            chk_DontShowAgain.Size = new Size(147, 17);
            chk_DontShowAgain.TabIndex = 2;
            chk_DontShowAgain.Text = "#Don't show this again";
            chk_DontShowAgain.UseVisualStyleBackColor = false;
            chk_DontShowAgain.CheckedChanged += new EventHandler(chk_DontShowAgain_CheckedChanged);
            // 
            // pnl_ButtonsContainer
            // 
            pnl_ButtonsContainer.Controls.Add(btn_Cancel);
            pnl_ButtonsContainer.Controls.Add(pnl_No);
            pnl_ButtonsContainer.Controls.Add(btn_No);
            pnl_ButtonsContainer.Controls.Add(pnl_Yes);
            pnl_ButtonsContainer.Controls.Add(btn_Yes);
            pnl_ButtonsContainer.Controls.Add(btn_Ignore);
            pnl_ButtonsContainer.Controls.Add(pnl_Retry);
            pnl_ButtonsContainer.Controls.Add(btn_Retry);
            pnl_ButtonsContainer.Controls.Add(pnl_Abort);
            pnl_ButtonsContainer.Controls.Add(btn_Abort);
            pnl_ButtonsContainer.Controls.Add(pnl_Ok);
            pnl_ButtonsContainer.Controls.Add(btn_Ok);
            pnl_ButtonsContainer.Location = new Point(20, 29);
            pnl_ButtonsContainer.Margin = new Padding(4);
            pnl_ButtonsContainer.Name = "pnl_ButtonsContainer";
            pnl_ButtonsContainer.Size = new Size(983, 30);
            pnl_ButtonsContainer.TabIndex = 1;
            // 
            // btn_Cancel
            // 
            btn_Cancel.AutoSize = true;
            btn_Cancel.DialogResult = DialogResult.Cancel;
            btn_Cancel.Dock = DockStyle.Left;
            btn_Cancel.Location = new Point(838, 0);
            btn_Cancel.Margin = new Padding(4);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(133, 30);
            btn_Cancel.TabIndex = 7;
            btn_Cancel.Text = "#Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // pnl_No
            // 
            pnl_No.Dock = DockStyle.Left;
            pnl_No.Location = new Point(830, 0);
            pnl_No.Margin = new Padding(4);
            pnl_No.Name = "pnl_No";
            pnl_No.Size = new Size(8, 30);
            pnl_No.TabIndex = 14;
            pnl_No.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // btn_No
            // 
            btn_No.AutoSize = true;
            btn_No.DialogResult = DialogResult.No;
            btn_No.Dock = DockStyle.Left;
            btn_No.Location = new Point(697, 0);
            btn_No.Margin = new Padding(4);
            btn_No.Name = "btn_No";
            btn_No.Size = new Size(133, 30);
            btn_No.TabIndex = 6;
            btn_No.Text = "#No";
            btn_No.UseVisualStyleBackColor = true;
            btn_No.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // pnl_Yes
            // 
            pnl_Yes.Dock = DockStyle.Left;
            pnl_Yes.Location = new Point(689, 0);
            pnl_Yes.Margin = new Padding(4);
            pnl_Yes.Name = "pnl_Yes";
            pnl_Yes.Size = new Size(8, 30);
            pnl_Yes.TabIndex = 13;
            pnl_Yes.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // btn_Yes
            // 
            btn_Yes.AutoSize = true;
            btn_Yes.DialogResult = DialogResult.Yes;
            btn_Yes.Dock = DockStyle.Left;
            btn_Yes.Location = new Point(556, 0);
            btn_Yes.Margin = new Padding(4);
            btn_Yes.Name = "btn_Yes";
            btn_Yes.Size = new Size(133, 30);
            btn_Yes.TabIndex = 5;
            btn_Yes.Text = "#Yes";
            btn_Yes.UseVisualStyleBackColor = true;
            btn_Yes.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // btn_Ignore
            // 
            btn_Ignore.AutoSize = true;
            btn_Ignore.DialogResult = DialogResult.Ignore;
            btn_Ignore.Dock = DockStyle.Left;
            btn_Ignore.Location = new Point(423, 0);
            btn_Ignore.Margin = new Padding(4);
            btn_Ignore.Name = "btn_Ignore";
            btn_Ignore.Size = new Size(133, 30);
            btn_Ignore.TabIndex = 4;
            btn_Ignore.Text = "#Ignore";
            btn_Ignore.UseVisualStyleBackColor = true;
            btn_Ignore.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // pnl_Retry
            // 
            pnl_Retry.Dock = DockStyle.Left;
            pnl_Retry.Location = new Point(415, 0);
            pnl_Retry.Margin = new Padding(4);
            pnl_Retry.Name = "pnl_Retry";
            pnl_Retry.Size = new Size(8, 30);
            pnl_Retry.TabIndex = 11;
            pnl_Retry.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // btn_Retry
            // 
            btn_Retry.AutoSize = true;
            btn_Retry.DialogResult = DialogResult.Retry;
            btn_Retry.Dock = DockStyle.Left;
            btn_Retry.Location = new Point(282, 0);
            btn_Retry.Margin = new Padding(4);
            btn_Retry.Name = "btn_Retry";
            btn_Retry.Size = new Size(133, 30);
            btn_Retry.TabIndex = 3;
            btn_Retry.Text = "#Retry";
            btn_Retry.UseVisualStyleBackColor = true;
            btn_Retry.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // pnl_Abort
            // 
            pnl_Abort.Dock = DockStyle.Left;
            pnl_Abort.Location = new Point(274, 0);
            pnl_Abort.Margin = new Padding(4);
            pnl_Abort.Name = "pnl_Abort";
            pnl_Abort.Size = new Size(8, 30);
            pnl_Abort.TabIndex = 10;
            pnl_Abort.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // btn_Abort
            // 
            btn_Abort.AutoSize = true;
            btn_Abort.DialogResult = DialogResult.Abort;
            btn_Abort.Dock = DockStyle.Left;
            btn_Abort.Location = new Point(141, 0);
            btn_Abort.Margin = new Padding(4);
            btn_Abort.Name = "btn_Abort";
            btn_Abort.Size = new Size(133, 30);
            btn_Abort.TabIndex = 2;
            btn_Abort.Text = "#Abort";
            btn_Abort.UseVisualStyleBackColor = true;
            btn_Abort.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // pnl_Ok
            // 
            pnl_Ok.Dock = DockStyle.Left;
            pnl_Ok.Location = new Point(133, 0);
            pnl_Ok.Margin = new Padding(4);
            pnl_Ok.Name = "pnl_Ok";
            pnl_Ok.Size = new Size(8, 30);
            pnl_Ok.TabIndex = 9;
            pnl_Ok.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // btn_Ok
            // 
            btn_Ok.AutoSize = true;
            btn_Ok.DialogResult = DialogResult.OK;
            btn_Ok.Dock = DockStyle.Left;
            btn_Ok.Location = new Point(0, 0);
            btn_Ok.Margin = new Padding(4);
            btn_Ok.Name = "btn_Ok";
            btn_Ok.Size = new Size(133, 30);
            btn_Ok.TabIndex = 1;
            btn_Ok.Text = "#Ok";
            btn_Ok.UseVisualStyleBackColor = true;
            btn_Ok.VisibleChanged += new EventHandler(button_VisibleChanged);
            // 
            // pnl_Top
            // 
            pnl_Top.Anchor = AnchorStyles.Bottom;
            pnl_Top.BackColor = Color.White;
            pnl_Top.Location = new Point(0, 0);
            pnl_Top.Name = "pnl_Top";
            pnl_Top.Size = new Size(1023, 21);
            pnl_Top.TabIndex = 3;
            // 
            // ctrl_DialogButtons
            // 
            AutoScaleMode = AutoScaleMode.None;
            BackColor = SystemColors.Control;
            Controls.Add(chk_DontShowAgain);
            Controls.Add(pnl_ButtonsContainer);
            Controls.Add(pnl_Top);
            Font = new Font("Segoe UI", 10F, FontStyle.Regular, GraphicsUnit.Point, 0);
            MaximumSize = new Size(10000, 70);
            MinimumSize = new Size(100, 50);
            Name = "ctrl_DialogButtons";
            Size = new Size(1023, 70);
            pnl_ButtonsContainer.ResumeLayout(false);
            pnl_ButtonsContainer.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        #region Event-handling methods

        private void chk_DontShowAgain_CheckedChanged(object sender, EventArgs e)
        {
           // Writes the field directly, so a click neither hides the checkbox nor changes the
           // height as the ShowAgain setter would.
           m_ShowAgain = chk_DontShowAgain.Checked; 
        }

        /// <summary>
        /// Se llama cuando cambia el tamaño del control. Se sobreescribe esta función para recolocar los botones.
        /// </summary>
        /// <param name="e">EventArg del evento Form.OnResize.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Reassigning the same value reruns the Buttons setter, recomputing the container
            // position for the new Width and Height under the current alignment.
            Buttons = m_Buttons;
        }

        private void button_VisibleChanged(object sender, EventArgs e)
        {
            // Left docking lays out children from the highest child index to the lowest. Giving
            // btn_Ok index 11 down to btn_Cancel index 0 fixes the left-to-right order Ok, Abort,
            // Retry, Ignore, Yes, No, Cancel, with separators between. Hidden children take no
            // space, so the visible ones pack together.
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_Ok, 11);
            pnl_ButtonsContainer.Controls.SetChildIndex(pnl_Ok, 10);
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_Abort, 9);
            pnl_ButtonsContainer.Controls.SetChildIndex(pnl_Abort, 8);
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_Retry, 7);
            pnl_ButtonsContainer.Controls.SetChildIndex(pnl_Retry, 6);
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_Ignore, 5);
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_Yes, 4);
            pnl_ButtonsContainer.Controls.SetChildIndex(pnl_Yes, 3);
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_No, 2);
            pnl_ButtonsContainer.Controls.SetChildIndex(pnl_No, 1);
            pnl_ButtonsContainer.Controls.SetChildIndex(btn_Cancel, 0);
        }

        #endregion
    }
}
