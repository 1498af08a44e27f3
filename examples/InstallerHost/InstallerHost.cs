using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;

namespace InstallerHost
{
	/// <summary>
	/// Does the installer host's part for Installer.dll (what installutil or the setup's custom
	/// action does): gives Installer1 a Context whose "assemblypath" is the Installer.dll in the
	/// install folder, then calls Install and Commit.
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: InstallerHost <install folder>");
				return 2;
			}
			Installer.Installer1 installer = new Installer.Installer1();
			installer.Context = new InstallContext();
			installer.Context.Parameters["assemblypath"] = Path.Combine(Path.GetFullPath(args[0]), "Installer.dll");
			IDictionary state = new Hashtable();
			installer.Install(state);
			installer.Commit(state);
			Console.WriteLine("installed: " + installer.Context.Parameters["assemblypath"]);
			return 0;
		}
	}
}
