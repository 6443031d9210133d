/*
 * Appends timestamped error entries to a text log: Write_Message wraps its message through
 * FormatParagraph, Write_Ex records an exception's message, stack trace and inner exception, and
 * ClearLog empties the file.
 */
using System;
using System.IO;

namespace EZFX_40.SharedCode
{
	/// <summary>
	/// Error Reporting class
	/// </summary>
	public static class Error
	{
		/// <summary>
		/// A relative path, so it resolves against the process working directory; reassigning it
		/// redirects every later write.
		/// </summary>
		public static string m_strLogFile = "EZFX2DErrors.txt";

		public static void ClearLog()
		{
			// WriteAllText creates the file if missing, otherwise truncates it.
			File.WriteAllText(m_strLogFile, string.Empty);
		}

		public static void Write_Message(string message, string source)
		{
			File.AppendAllText(m_strLogFile, "Time:    " + DateTime.Now.ToString()
				+ "\nSource:  " + source
				+ "\nMessage: " + FormatParagraph(message)
				+ "\n----------------------------------------------------------------------\n\n");
		}

		public static void Write_Ex(Exception ex)
		{
			// ex.StackTrace is null for an exception that was never thrown, so ToString on it would
			// throw.
			string strMessage = "Time:    " + DateTime.Now.ToString()
				+ "\nMessage: " + ex.Message
				+ "\nData:    " + ex.StackTrace.ToString()
				+ "\nException:" + ex.InnerException
				+ "\n----------------------------------------------------------------------\n\n";
			File.AppendAllText(m_strLogFile, strMessage);
		}

		private static string FormatParagraph(string paragraph)
		{
			try
			{
				int maxChars = 50;
				
				// Inserts a newline before the first space at or after each 50-character step;
				// e.g. 60 characters with a space at 52 break there.
				if (paragraph.Length > maxChars)
				{
					string p = paragraph.Replace("\n", " ") + " ";
					
					int index = 0;
					while (index >= 0 && index < p.Length)
					{
						if (index > 0)
						{
							p = p.Insert(index, "\n");
						}

						if (maxChars + index >= p.Length) break;
						
						index += maxChars;

						if (index < p.Length)
						{
							index = p.IndexOf(" ", index);
						}
					}

					paragraph = p;
				}
			}
			catch (Exception )
			{
			}

			// Any exception, such as from a null paragraph, leaves paragraph unassigned, so the
			// input returns unchanged.
			return paragraph;
		}
	}
}
