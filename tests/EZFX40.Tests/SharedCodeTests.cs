/*
 * Tests the shared error log and the shell command helper, each against a temporary file or folder
 * that is removed afterwards. The log test points Error's static log path at a temporary file and
 * restores the previous path in finally, because every caller shares that path.
 */
using System;
using System.IO;
using EZFX_40.SharedCode;
using Xunit;

namespace EZFX40.Tests
{
	public class SharedCodeTests
	{
		[Fact]
		public void ErrorLogIsClearedAndGetsWrappedMessagesAndExceptions()
		{
			string previous = Error.m_strLogFile;
			Error.m_strLogFile = Path.GetTempFileName();
			try
			{
				File.WriteAllText(Error.m_strLogFile, "old");
				Error.ClearLog();
				Assert.Equal("", File.ReadAllText(Error.m_strLogFile));

				// Twenty copies of a nine-character word make a 180-character message.
				string message = string.Concat(System.Linq.Enumerable.Repeat("particle ", 20));
				Error.Write_Message(message, "Tests");
				try
				{
					throw new InvalidOperationException("boom");
				}
				catch (Exception ex)
				{
					Error.Write_Ex(ex);
				}

				string log = File.ReadAllText(Error.m_strLogFile);
				Assert.Contains("Source:  Tests", log);
				// The 180-character message is wrapped into lines of about 50 characters.
				string[] lines = Array.FindAll(log.Split('\n'), line => line.Contains("particle"));
				Assert.InRange(lines.Length, 3, 5);
				Assert.All(lines, line => Assert.True(line.Length < 70, line));
				// Exactly twenty occurrences show that wrapping neither dropped a word nor split
				// one across lines.
				Assert.Equal(20, log.Split("particle").Length - 1);
				Assert.True(log.IndexOf("Message: boom") > log.IndexOf("Source:  Tests"));
			}
			finally
			{
				File.Delete(Error.m_strLogFile);
				Error.m_strLogFile = previous;
			}
		}

		[Fact]
		public void RunCommandRunsTheShellLineInTheDirectoryAndWaitsForIt()
		{
			string directory = Directory.CreateTempSubdirectory().FullName;
			try
			{
				// The command sleeps before writing its file, so the file exists only if
				// RunCommand waited for the shell to finish.
				Shared.RunCommand("sleep 0.3 && echo done > out.txt", directory);
				Assert.Equal("done", File.ReadAllText(Path.Combine(directory, "out.txt")).Trim());
			}
			finally
			{
				Directory.Delete(directory, true);
			}
		}
	}
}
