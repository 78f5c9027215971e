using System;
using System.IO;

namespace PELRITRO.Util.IO
{
	/// <summary>
	/// A file stream that keeps its file under maxLength: when a write would take the file past it,
	/// the file becomes the backup path.1 (older backups move up to path.maxBackups, the oldest is
	/// dropped) and writing goes on in a fresh file.
	/// </summary>
	public class FileStreamWithBackup : Stream
	{
		private readonly string path;
		private readonly long maxLength;
		private readonly int maxBackups;
		private readonly FileShare share;
		private FileStream stream;
		private bool canSplitData = true;

		public FileStreamWithBackup(string path, long maxLength, int maxBackups, FileMode mode, FileShare share)
		{
			this.path = path;
			this.maxLength = maxLength;
			this.maxBackups = maxBackups;
			this.share = share;
			stream = new FileStream(path, mode, FileAccess.Write, share);
		}

		/// <summary>
		/// When false, the data of one write is never split across two files.
		/// </summary>
		public bool CanSplitData
		{
			get { return canSplitData; }
			set { canSplitData = value; }
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			while (stream.Length + count > maxLength)
			{
				long room = maxLength - stream.Length;
				if (canSplitData && room > 0)
				{
					stream.Write(buffer, offset, (int)room);
					offset += (int)room;
					count -= (int)room;
				}
				else if (stream.Length == 0)
				{
					break;
				}
				BackUp();
			}
			stream.Write(buffer, offset, count);
		}

		private void BackUp()
		{
			stream.Close();
			if (maxBackups > 0)
			{
				File.Delete(path + "." + maxBackups);
				for (int i = maxBackups - 1; i >= 1; i--)
				{
					if (File.Exists(path + "." + i))
						File.Move(path + "." + i, path + "." + (i + 1));
				}
				File.Move(path, path + ".1");
			}
			stream = new FileStream(path, FileMode.Create, FileAccess.Write, share);
		}

		public override bool CanRead { get { return false; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return true; } }
		public override long Length { get { return stream.Length; } }
		public override long Position
		{
			get { return stream.Position; }
			set { throw new NotSupportedException(); }
		}
		public override void Flush() { stream.Flush(); }
		public override int Read(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				stream.Close();
			base.Dispose(disposing);
		}
	}
}
