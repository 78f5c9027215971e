/*
 * Runs WabImporter's Main against a text address book named by WAB_FILE and checks its output.
 * /contacts prints the contacts in a SOAP envelope after an XML declaration, /groups prints the
 * lists, and with no switch only the declaration is printed.
 */
using System;
using System.IO;
using Xunit;

namespace Tests
{
	public class WabImporterTests : IDisposable
	{
		const string Program = "WabImporter.WabImport, WabImporter";
		const string Declaration = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
		readonly string book = Path.GetTempFileName();

		public WabImporterTests()
		{
			// One comment line, two contacts, and a list whose members are given by address.
			File.WriteAllText(book, "# test book\ncontact: Ann Smith <ann@example.org>\ncontact: Bob Jones <bob@example.org>\nlist: Friends: ann@example.org, bob@example.org\n");
			Environment.SetEnvironmentVariable("WAB_FILE", book);
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("WAB_FILE", null);
			// The importer released the file, so it can be deleted.
			File.Delete(book);
		}

		[Fact]
		public void PrintsContactsAsSoap()
		{
			string output = Installation.RunMain(Program, "/contacts");
			Assert.StartsWith(Declaration + "<SOAP-ENV:Envelope", output);
			Assert.Contains("Ann Smith", output);
			Assert.Contains("bob@example.org", output);
			// The contacts output must not include the list.
			Assert.DoesNotContain("Friends", output);
		}

		[Fact]
		public void PrintsGroupsAsSoap()
		{
			string output = Installation.RunMain(Program, "/groups");
			Assert.StartsWith(Declaration + "<SOAP-ENV:Envelope", output);
			Assert.Contains("Friends", output);
			Assert.DoesNotContain("Ann Smith", output);
		}

		[Fact]
		public void WithoutASwitchOnlyTheDeclaration()
		{
			// An exact match: nothing, not even a newline, follows the declaration.
			Assert.Equal(Declaration, Installation.RunMain(Program));
		}
	}
}
