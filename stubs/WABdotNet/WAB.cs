// Stand-in for WABdotNet, the managed wrapper of the Windows Address Book. The address book's
// place is taken by a plain text file named by the environment variable WAB_FILE, one entry a
// line (blank lines and lines starting with '#' are skipped):
//   contact: Display Name <address@example.org>
//   list: List Name: member one, member two
using System;
using System.Collections;
using System.IO;

namespace WABdotNet
{
	[Serializable]
	public class Contact
	{
		public string Name;
		public string EmailAddress;
	}

	[Serializable]
	public class MailingList
	{
		public string Name;
		public string[] Members;
	}

	public class WAB
	{
		private StreamReader book;
		private ArrayList contacts = new ArrayList();
		private ArrayList mailingLists = new ArrayList();

		public ArrayList Contacts { get { return contacts; } }

		public ArrayList MailingLists { get { return mailingLists; } }

		/// <summary>
		/// Opens the address book and reads its contacts and mailing lists.
		/// </summary>
		public void ReadContacts()
		{
			string path = Environment.GetEnvironmentVariable("WAB_FILE");
			if (path == null)
				throw new InvalidOperationException("WAB_FILE names no address book file.");
			book = new StreamReader(path);
			string line;
			while ((line = book.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.StartsWith("contact:"))
				{
					string entry = line.Substring(8);
					int open = entry.IndexOf('<');
					Contact contact = new Contact();
					contact.Name = (open < 0 ? entry : entry.Substring(0, open)).Trim();
					contact.EmailAddress = open < 0 ? "" : entry.Substring(open + 1).TrimEnd('>').Trim();
					contacts.Add(contact);
				}
				else if (line.StartsWith("list:"))
				{
					string[] parts = line.Substring(5).Split(new char[] { ':' }, 2);
					MailingList list = new MailingList();
					list.Name = parts[0].Trim();
					list.Members = parts.Length < 2 ? new string[0] : Array.ConvertAll(parts[1].Split(','), delegate(string m) { return m.Trim(); });
					mailingLists.Add(list);
				}
			}
		}

		/// <summary>
		/// Releases the address book that ReadContacts opened.
		/// </summary>
		public void __dtor()
		{
			if (book != null)
				book.Close();
			book = null;
		}
	}
}
