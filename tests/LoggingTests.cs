/*
 * Tests the size-based rollover of FileStreamWithBackup, the timestamp that
 * TextWriterTraceListenerWithTime puts on each line, and AppManager.InitializeTrace, which adds a
 * listener writing to a log in the installation's Main folder. Each test instance creates its own
 * temp folder in the constructor and deletes it in Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using PELRITRO.Activation.Util;
using PELRITRO.Util.IO;
using PELRITRO.Util.Trace;
using Xunit;

namespace Tests
{
	public class LoggingTests : IDisposable
	{
		readonly string dir = Path.Combine(Path.GetTempPath(), "pelritro-log-" + Guid.NewGuid().ToString("N"));

		public LoggingTests() { Directory.CreateDirectory(dir); }

		public void Dispose() { Directory.Delete(dir, true); }

		static void Write(Stream s, string text)
		{
			// ASCII makes the byte count equal the character count, so the size limits in these
			// tests are exact.
			byte[] data = Encoding.ASCII.GetBytes(text);
			s.Write(data, 0, data.Length);
		}

		[Fact]
		public void RollsOverKeepingAtMostMaxBackups()
		{
			string log = Path.Combine(dir, "a.log");
			// The assertions treat 10 as the byte limit and 2 as the number of backups. "11111111"
			// (8) fits; "2222" would make 12, so the file rolls to .1; "3333" brings the new file
			// to 8; "444444" would make 14, so .1 moves to .2, the current file becomes .1, and no
			// .3 is made.
			using (FileStreamWithBackup s = new FileStreamWithBackup(log, 10, 2, FileMode.Append, FileShare.Read))
			{
				// Keeps each write whole, so a write that does not fit starts a new file.
				s.CanSplitData = false;
				Write(s, "11111111");
				Write(s, "2222");
				Write(s, "3333");
				Write(s, "444444");
			}
			Assert.Equal("444444", File.ReadAllText(log));
			Assert.Equal("22223333", File.ReadAllText(log + ".1"));
			Assert.Equal("11111111", File.ReadAllText(log + ".2"));
			Assert.False(File.Exists(log + ".3"));
		}

		[Fact]
		public void SplitsOneWriteWhenAllowed()
		{
			string log = Path.Combine(dir, "b.log");
			// Splitting is on by default: "12345678" (8) plus "abcdef" fills the file to 10 with
			// "ab", and "cdef" starts the new file.
			using (FileStreamWithBackup s = new FileStreamWithBackup(log, 10, 1, FileMode.Append, FileShare.Read))
			{
				Write(s, "12345678");
				Write(s, "abcdef");
			}
			Assert.Equal("12345678ab", File.ReadAllText(log + ".1"));
			Assert.Equal("cdef", File.ReadAllText(log));
		}

		[Fact]
		public void ListenerStartsEveryLineWithTheTime()
		{
			MemoryStream stream = new MemoryStream();
			TextWriterTraceListenerWithTime listener = new TextWriterTraceListenerWithTime(stream);
			// "one " and "two" form a single line, and the "\n" inside "three\nfour" starts a new
			// stamped line, giving 3 lines.
			listener.Write("one ");
			listener.WriteLine("two");
			listener.WriteLine("three\nfour");
			listener.Flush();
			// TrimEnd drops the final newline so Split leaves no empty last element; any "\r" left
			// on a line is trimmed at the EndsWith check.
			string[] lines = Encoding.UTF8.GetString(stream.ToArray()).TrimEnd().Split('\n');
			Assert.Equal(3, lines.Length);
			foreach (string line in lines)
				Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d ", line);
			Assert.EndsWith(" one two", lines[0].TrimEnd());
		}

		[Fact]
		public void InitializeTraceWritesToALogInTheInstallationDirectory()
		{
			using (Installation installation = new Installation())
			{
				int listeners = Trace.Listeners.Count;
				AppManager.InitializeTrace();
				// The new listener is appended after the existing ones; it is removed and closed
				// in finally so the log file is released before it is read.
				TraceListener listener = Trace.Listeners[listeners];
				try
				{
					Trace.WriteLine("traced line");
				}
				finally
				{
					Trace.Listeners.Remove(listener);
					listener.Close();
				}
				// Exactly one .log file must appear in the installation's Main folder.
				string[] logs = Directory.GetFiles(installation.Main, "*.log");
				Assert.Single(logs);
				Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d traced line", File.ReadAllText(logs[0]));
			}
		}
	}
}
