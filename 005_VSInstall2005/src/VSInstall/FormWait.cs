/*
 * Shows a small topmost dialog with no control box that tells the user an assembly is being
 * installed or uninstalled. It names the assembly by the simple name read from the file passed to
 * the constructor.
 */
using System.Drawing;
using System.Windows.Forms;

namespace VSInstall
{
    /// <summary>
    /// Summary description for FormWait.
    /// </summary>
    public class FormWait : Form
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.Windows.Forms.Label label1;

        public FormWait(bool install, string assFilePath)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // LoadFrom loads the whole assembly into this process only to read its name, so a
            // missing file or a file that is not an assembly makes the constructor throw.
            System.Reflection.Assembly ass = System.Reflection.Assembly.LoadFrom(assFilePath);
            string assName = ass.GetName().Name;
            if (install)
            {
                label1.Text = "VSInstall : \nInstalling " + assName;
            }
            else
            {
                label1.Text = "VSInstall : \nUninstalling " + assName;
            }
        }
        
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(296, 48);
            this.label1.TabIndex = 0;
            this.label1.Text = "Running VSInstall...";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FormWait
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(322, 74);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.label1});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "FormWait";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
