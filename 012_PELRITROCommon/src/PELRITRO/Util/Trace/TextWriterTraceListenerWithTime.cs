/*
 * Stamps each trace line with the local time, using atLineStart, which WriteLine sets and Write
 * clears, to know whether the next text begins a line.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace PELRITRO.Util.Trace
{
	/// <summary>
	/// A TextWriterTraceListener whose every line starts with the date and time.
	/// </summary>
	public class TextWriterTraceListenerWithTime : TextWriterTraceListener
	{
		private bool atLineStart = true;

		public TextWriterTraceListenerWithTime(Stream stream) : base(stream)
		{
		}

		public override void Write(string message)
		{
			string time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ");
			if (atLineStart)
				Writer.Write(time);
			// Each newline inside the message also stamps the text that follows it.
			Writer.Write(message.Replace("\n", "\n" + time));
			atLineStart = false;
		}

		public override void WriteLine(string message)
		{
			Write(message);
			Writer.WriteLine();
			atLineStart = true;
		}
	}
}
