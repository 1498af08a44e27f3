using System;
using System.IO;
using System.Reflection;

namespace Suite.Tests
{
	/// <summary>DesignerHost.exe Type Method: runs that static method of Suite.Tests.dll; 0 when it returns.</summary>
	static class Program
	{
		static int Main(string[] args)
		{
			try
			{
				Assembly tests = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Suite.Tests.dll"));
				tests.GetType(args[0], true).GetMethod(args[1]).Invoke(null, null);
				return 0;
			}
			catch (TargetInvocationException ex)
			{
				Console.Error.WriteLine(ex.InnerException);
				return 1;
			}
		}
	}
}
