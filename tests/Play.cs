using System;
using System.IO;
using Assets.FenvilorLib.Unity3D.Application;
using Example;

namespace Tests
{
	/// <summary>
	/// Drives the start's scene with its own commands and returns what it printed.
	/// </summary>
	public static class Play
	{
		public static string Start(bool leapFrog = false, bool paid = false)
		{
			var output = Capture(() => Scene.Build(leapFrog));
			// The store stand-in answers unpaid; only a test sets it paid.
			EntryPointBase.FullVersionHelper.IsFullVersion = paid;
			return output;
		}

		public static string Run(params string[] commands)
		{
			return Capture(() =>
			{
				foreach (var command in commands)
				{
					Scene.Execute(command);
				}
			});
		}

		private static string Capture(Action action)
		{
			var console = Console.Out;
			var output = new StringWriter();
			Console.SetOut(output);
			try
			{
				action();
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString().Replace("\r", "");
		}
	}
}
