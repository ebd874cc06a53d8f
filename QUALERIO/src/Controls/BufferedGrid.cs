/*
 * Extends DataGridView so outside code can observe vertical scrolling: the ValueChanged event of
 * the grid's own vertical scroll bar is forwarded as the public VerticalScrollBarValueChanged
 * event.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QUALERIO.Controls
{
    public class BufferedGrid : DataGridView
    {
        public event EventHandler<EventArgs> VerticalScrollBarValueChanged;

        //Component Designer generated code
        private System.ComponentModel.IContainer components = null;

        public BufferedGrid()
        {
            InitializeComponent();
            VerticalScrollBar.ValueChanged += new EventHandler(VerticalScrollBar_ValueChanged);
        }

        public BufferedGrid(System.ComponentModel.IContainer container)
        {
            // Registers the grid with the container so that it is disposed together with it.
            container.Add(this);

            InitializeComponent();
            VerticalScrollBar.ValueChanged += new EventHandler(VerticalScrollBar_ValueChanged);
        }

        private void VerticalScrollBar_ValueChanged(object sender, EventArgs e)
        {
            // Forwarded with a null sender, so subscribers cannot tell from the sender which grid
            // scrolled; with no subscribers nothing happens.
            if (VerticalScrollBarValueChanged != null)
                VerticalScrollBarValueChanged(null, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
