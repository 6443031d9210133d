/*
 * Launches the built example with dotnet from its own folder and passes only if the process is
 * still running after five seconds.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace EZFX40.Tests
{
	public class ExampleTests
	{
		[Fact]
		public void ExampleStartsAndKeepsEmitting()
		{
			// The example is built beside this project, in the same configuration.
			string folder = AppContext.BaseDirectory.Replace(Path.Combine("tests", "EZFX40.Tests"), Path.Combine("EZFX40", "Example"));
			ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(folder, "EZFXExample.dll")) { WorkingDirectory = folder };

			using (Process example = Process.Start(info))
			{
				// A timeout, not an exit, is the passing case; the still-running process is then
				// killed before the assertion.
				bool exited = example.WaitForExit(5000);
				if (!exited)
					example.Kill();
				Assert.False(exited, "the example stopped on its own");
			}
		}
	}
}
