namespace QUALERIO.Controls
{
    partial class SEMainMenuItem
    {
       
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SEMainMenuItem));
            this.SuspendLayout();
            // 
            // SEMainMenuItem
            // 
            resources.ApplyResources(this, "$this");
            this.Name = "SEMainMenuItem";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
