/*
 * Runs the installer host's Main on a fresh folder holding four files and checks that it returns
 * 0, deletes wizard and the licenses file, and leaves Installer.dll and VelmeLixConfig.exe in
 * place.
 */
using System.IO;
using Xunit;

namespace Suite.Tests
{
	public class InstallerTests
	{
		[Fact]
		public void InstallDeletesTheLeftoverFilesAndNothingElse()
		{
			string dir = TestFolder.Make();
			foreach (string name in new[] { "Installer.dll", "wizard", "VelmeLix.NET.exe.licenses.9981B4D3", "VelmeLixConfig.exe" })
				File.WriteAllText(Path.Combine(dir, name), "x");

			Assert.Equal(0, InstallerHost.Program.Main(new[] { dir }));

			Assert.False(File.Exists(Path.Combine(dir, "wizard")));
			Assert.False(File.Exists(Path.Combine(dir, "VelmeLix.NET.exe.licenses.9981B4D3")));
			Assert.True(File.Exists(Path.Combine(dir, "Installer.dll")));
			Assert.True(File.Exists(Path.Combine(dir, "VelmeLixConfig.exe")));
		}
	}
}
