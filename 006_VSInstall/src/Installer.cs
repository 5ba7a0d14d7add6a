/*
 * Checks for running Visual Studio processes, then passes its own command-line arguments on to
 * helper installer programs for each detected Visual Studio version. Main waits until no devenv
 * process is found and shows a wait form. It runs VSInstall2005.exe and VSInstall2002.exe from its
 * own folder when the matching EnvDTE assemblies load. For an -i run it then shows a ToolBoxInfo
 * dialog that draws a scaled picture and a message.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Globalization;

namespace VSInstall
{
	class VSInstall
	{
		private static bool IsVSRunning()
		{
			// Is any devenv.exe running on the current machine
			try
			{
				// A process whose MainModule can't be read is matched by name instead; the outer
				// catch makes any enumeration failure report that Visual Studio is not running.
				foreach(Process p in Process.GetProcesses())
				{
					ProcessModule pm = null;
					try
					{
						pm = p.MainModule;
					}
					catch {}
					if (pm == null)
					{
						// this can occur if the process is running as another user
						// so let's check the process name
						if (string.Compare(p.ProcessName, "devenv", true,
							System.Globalization.CultureInfo.InvariantCulture) == 0)
						{
							return true;
						}
						continue;
					}
					else if(string.Compare(Path.GetFileName(pm.FileName), "devenv.exe", true) == 0)
					{
						return true;
					}
				}
			}
			catch {}
			return false;
		}
		private static string StrQuote(string str)
		{
			return "\"" + str + "\"";
		}
		private static bool IsVS2002Installed()
		{

			try
			{
				// Presence is judged by whether the strong-named EnvDTE 7.0 assembly resolves; a
				// load failure throws and counts as not installed.
				Assembly assembly = Assembly.Load("EnvDTE, Version=7.0.3300.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
				if (assembly == null) return false;
			}
			catch 
			{
				return false;
			}
			return true;
		}
		private static bool IsVS2005Installed()
		{

			try
			{
				// Both EnvDTE 8.0 and EnvDTE80 8.0 must load, and the first failure returns false.
				Assembly assembly = Assembly.Load("EnvDTE, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
				if (assembly == null) return false;
				assembly = Assembly.Load("EnvDTE80, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a");
				if (assembly == null) return false;
			}
			catch 
			{
				return false;
			}
			return true;
		}
		private static int RunProcessSimple(string exePath, string arguments)
		{
			// Blocks until the helper exits, so the 2005 and 2002 helpers run one after the other
			// and never together.
			Process p = Process.Start(exePath, arguments);
			p.WaitForExit();
			return p.ExitCode;	
		}
		[STAThread]
		static void Main(string[] args)
		{
			try
			{
				// Loops until every devenv instance is closed or the user picks Cancel, which ends
				// Main before any helper runs.
				while (IsVSRunning())
				{
					if (MessageBox.Show(
						"One or more instances of Visual Studio.Net are running!" +
						"\n\nTo properly add controls to the Visual Studio.Net toolbox, please close all instances of " +
						"Visual Studio.Net and click the Retry button.", "LogicNP Software Shell MegaPack.Net Installer", MessageBoxButtons.RetryCancel, 
						MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
					{
						return;
					}
				}

				string path = Path.GetDirectoryName(Application.ExecutablePath);
				string allArgs = String.Empty;
				
				// Each argument is quoted and prefixed with a space, so the arguments a and b c
				// become  "a" "b c" for the helpers.
				for (int i = 0; i<args.Length; ++i)
				{
					allArgs+= " " + StrQuote(args[i]);
				}

				// Arguments up to args[5] are read below; with fewer arguments the indexing throws
				// and the outer catch ends the program without a message.
				FormWait formWait = new FormWait(args[0] == "-i", args[1].Split(',')[0]);
				formWait.Show();
				formWait.Refresh();
				if (IsVS2005Installed())
				{
					RunProcessSimple(Path.Combine(path, "VSInstall2005.exe"), allArgs);
				}

				if (args[5] != "WPF") // WPF doesn't support VS 2002
				{
					if (IsVS2002Installed()) // VS.Net 2002 installed
					{
						RunProcessSimple(Path.Combine(path, "VSInstall2002.exe"), allArgs);
					}
				}

				formWait.Close();
				// Now the info screen
				if (args[0] == "-i")
				{

					ToolBoxInfo toolBoxInfo = new ToolBoxInfo();
					// args[4] is read as a picture file path and args[3] as the name shown in the
					// message, which replaces the designer's default label text.
					toolBoxInfo.pictureBox1.Image = Image.FromFile(args[4]);
					toolBoxInfo.label1.Text = "Controls from " + args[3] + " have been added to" +
						" the toolbox of all installed versions" +
						" of Visual Studio.Net and are" +
						" ready to be used in your forms";
					toolBoxInfo.ShowDialog();
				}
			}
			catch{}
		}
			
	}
	/// <summary>
	/// Result dialog; button1 has DialogResult.OK, so clicking it closes ShowDialog without any
	/// code in button1_Click.
	/// </summary>
	public class ToolBoxInfo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		internal System.Windows.Forms.PictureBox pictureBox1;
		internal System.Windows.Forms.Label label1;

		public ToolBoxInfo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(8, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(249, 387);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 408);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(368, 80);
			this.label1.TabIndex = 1;
			this.label1.Text = "Controls from Shell MegaPack.Net have been added to the toolbox of all installed" +
				" versions of Visual Studio.Net and are ready to be used in your forms.";
			// 
			// button1
			// 
			this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.button1.Location = new System.Drawing.Point(280, 360);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(88, 32);
			this.button1.TabIndex = 2;
			this.button1.Text = "OK";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// ToolBoxInfo
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(386, 490);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ToolBoxInfo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Controls Added to ToolBox";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.ToolBoxInfo_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void ToolBoxInfo_Load(object sender, System.EventArgs e)
		{
			// Brings the TopMost dialog to the foreground when it first loads.
			Activate();
		}

		private void pictureBox1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			try
			{

				Bitmap image = this.pictureBox1.Image as Bitmap;
				e.Graphics.FillRectangle(SystemBrushes.Control, this.ClientRectangle);
				// An image smaller than the box in both dimensions is drawn at native size and
				// centered; for example, 100x50 is drawn at (74, 168). A missing image throws
				// after the background fill, and the catch leaves the blank background.
				if (image.Width < this.pictureBox1.Width && image.Height < this.pictureBox1.Height)
				{
					e.Graphics.DrawImage(image, (this.pictureBox1.Width - image.Width)/2, (this.pictureBox1.Height - image.Height)/2);
				}
				else
					if (image.Width * this.pictureBox1.Height > image.Height *this.pictureBox1.Width)
				{
					// The image is relatively wider than the 249x387 box, so it is fitted to the
					// width; 500x300 gives height 300*249/500 = 149 and y = (387-149)/2 = 119.
					int width = this.pictureBox1.Width;
					int height = (image.Height * width) / image.Width;
					int y = (this.pictureBox1.Height - height)/2;
					int x = 0;
					e.Graphics.DrawImage(image, x, y, width, height);
				}
				else
				{
					// Otherwise the image is fitted to the height and centered horizontally;
					// 300x600 gives width 300*387/600 = 193 and x = (249-193)/2 = 28.
					int height = this.pictureBox1.Height;
					int width = (image.Width * height) /image.Height;
					int x = (this.pictureBox1.Width - width)/2;
					int y = 0;
					e.Graphics.DrawImage(image, x, y, width, height);
				}
			}
			catch{}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
		
		}
	}
}
