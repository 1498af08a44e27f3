using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Suite.Tests
{
	/// <summary>
	/// Starts a WinForms program's code in a fresh folder. Under Mono Application.StartupPath is the
	/// folder of the process's first argument (in a test run, the test host's), so it is pointed at
	/// a new folder holding copies of the program's data files; and the next modal dialog is answered.
	/// </summary>
	static class ProgramFolder
	{
		[DllImport("__Internal")]
		static extern int mono_runtime_set_main_args(int argc, string[] argv);

		/// <summary>Copies the given files from the test output folder and makes it the startup folder.</summary>
		public static string Make(params string[] files)
		{
			string dir = TestFolder.Make();
			foreach (string file in files)
			{
				string target = Path.Combine(dir, file);
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), target);
			}
			mono_runtime_set_main_args(1, new[] { Path.Combine(dir, "program.exe") });
			return dir;
		}

		/// <summary>A private field of the program's object.</summary>
		public static T Field<T>(object obj, string name)
		{
			return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
		}

		/// <summary>Calls a private method of the program's object.</summary>
		public static object Call(object obj, string name, params object[] args)
		{
			return obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
		}

		/// <summary>Closes the next modal dialog with the result, by its OK or Cancel button where it has one.</summary>
		public static void Answer(DialogResult result, Action<Form> fill = null)
		{
			EventHandler idle = null;
			idle = (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (form.Modal && !form.InvokeRequired)
					{
						Application.Idle -= idle;
						if (fill != null) fill(form);
						IButtonControl button = result == DialogResult.OK ? form.AcceptButton : result == DialogResult.Cancel ? form.CancelButton : null;
						if (button != null) button.PerformClick();
						else form.DialogResult = result;
						return;
					}
			};
			Application.Idle += idle;
		}
	}
}
