using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelvaLio.Controls
{
    /// <summary>
    /// A panel with a title bar of Href pixels; clicking the title folds the panel down to the bar
    /// and back, and the optional close mark hides it.
    /// </summary>
    public class ctrl_Expander : Panel
    {
        string m_Title = string.Empty;
        Color m_TitleColor = Color.DimGray;
        int m_Href = 20;
        bool m_bCollapsed;
        int m_ExpandedHeight;

        public ctrl_Expander()
        {
            DoubleBuffered = true;
            IsCollapsedVisible = true;
            TopicID = -1;
        }

        public string Title { get { return m_Title; } set { m_Title = value ?? string.Empty; Invalidate(); } }

        public Color TitleColor { get { return m_TitleColor; } set { m_TitleColor = value; Invalidate(); } }

        /// <summary>
        /// Height of the title bar, and so of the collapsed panel.
        /// </summary>
        public int Href { get { return m_Href; } set { m_Href = value; Invalidate(); } }

        /// <summary>
        /// Help topic shown for this section; -1 for none.
        /// </summary>
        public int TopicID { get; set; }

        public bool IsCloseVisible { get; set; }

        /// <summary>
        /// Whether the fold mark is shown and the title folds the panel.
        /// </summary>
        public bool IsCollapsedVisible { get; set; }

        [DefaultValue(false)]
        public bool isCollapsed
        {
            get { return m_bCollapsed; }
            set
            {
                if (m_bCollapsed == value)
                    return;
                m_bCollapsed = value;
                if (value)
                {
                    m_ExpandedHeight = Height;
                    Height = m_Href;
                }
                else if (m_ExpandedHeight > 0)
                    Height = m_ExpandedHeight;
                Invalidate();
            }
        }

        Rectangle CloseBox { get { return new Rectangle(Width - m_Href, 0, m_Href, m_Href); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 4;
            using (var brush = new SolidBrush(m_TitleColor))
            {
                if (IsCollapsedVisible)
                {
                    e.Graphics.DrawString(m_bCollapsed ? "+" : "-", Font, brush, x, 2);
                    x += 16;
                }
                e.Graphics.DrawString(m_Title, Font, brush, x, 2);
                if (IsCloseVisible)
                    e.Graphics.DrawString("x", Font, brush, CloseBox.X + 4, 2);
            }
            using (var pen = new Pen(m_TitleColor))
                e.Graphics.DrawLine(pen, 0, m_Href - 1, Width, m_Href - 1);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y >= m_Href)
                return;
            if (IsCloseVisible && CloseBox.Contains(e.Location))
                Visible = false;
            else if (IsCollapsedVisible)
                isCollapsed = !isCollapsed;
        }
    }
}
