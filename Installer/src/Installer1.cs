/*
 * After the base install, starts ngen.exe from the .NET 1.1 framework folder on each listed
 * executable in the install directory, then deletes two files there; the other overrides only call
 * the base class.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration.Install;

namespace Installer
{
	[RunInstallerAttribute(true)]
	public class Installer1 : System.Configuration.Install.Installer
	{
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Joined to the install directory, so each must name a file beside installer.dll.
		/// </summary>
		private string[] targetAssembly = { "VelmeLix.NET.exe", "VelmeLixConfig.exe", "VelmeLixDesigner.exe", "VelmeLixWizard.exe" };
			private System.ComponentModel.Container components = null;

		public Installer1()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		public override void Install(IDictionary stateSaver)
		{
			base.Install (stateSaver);


			String windir = Environment.ExpandEnvironmentVariables("%windir%");
			String gac_ngen_dir = windir + "\\Microsoft.NET\\Framework\\v1.1.4322";
			String targetpath = Context.Parameters["assemblypath"];
			// Cuts the path before "installer.dll", keeping the trailing separator:
			// C:\App\Installer.dll gives C:\App\. If the name is absent, IndexOf gives -1 and
			// Substring throws.
			String dir = targetpath.Substring(0, targetpath.IndexOf("installer.dll", StringComparison.OrdinalIgnoreCase));
			// run ngen on the freshly copied assemblies
			// directory exists and ngen.exe exists
			if (Directory.Exists(gac_ngen_dir)
			    && File.Exists(gac_ngen_dir + "\\ngen.exe"))
			{ 
				foreach(String assembly in targetAssembly)
				{
					try
					{
						// The handle is disposed without waiting for ngen; a failed start is
						// swallowed so later assemblies are still tried.
						using (Process.Start(gac_ngen_dir + "\\ngen.exe", "\"" + dir + assembly + "\""))
						{}
					}
					catch (Exception)
					{}
				}
			}
			//delete files not needed after install
			try
			{
				// One try covers both deletes, so a throw here skips the second.
				File.Delete(dir + "wizard");
				File.Delete(dir + "VelmeLix.NET.exe.licenses.9981B4D3");
			}
			catch (Exception)
			{}
		}

		public override void Commit(IDictionary savedState)
		{
			base.Commit(savedState);
		}

		public override void Uninstall(IDictionary savedState)
		{
			base.Uninstall (savedState);
		}

		public override void Rollback(IDictionary savedState)
		{
			base.Rollback (savedState);
		}
	}
}
