using System;
using System.IO;

namespace Suite.Tests
{
	/// <summary>A new empty folder under the temp directory for one test.</summary>
	static class TestFolder
	{
		public static string Make()
		{
			string dir = Path.Combine(Path.GetTempPath(), "SuiteTests", Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}
	}
}
