/*
 * Loads the address book's contacts through WAB, SOAP-serializes the contacts or mailing lists
 * chosen by the first argument, and prints the result behind an XML declaration.
 */
using System;
using WABdotNet;
using System.Runtime.Serialization.Formatters.Soap;

namespace WabImporter {
class WabImport {
  static WAB theWAB = null;

  [STAThread]
  static void Main(string[] args) {
	try {
	  theWAB =  new WAB();
	  theWAB.ReadContacts();
	  System.IO.MemoryStream opStream = new System.IO.MemoryStream();
	  if (args.Length > 0 && args[0] == "/contacts") 
		new SoapFormatter().Serialize(opStream, theWAB.Contacts);
	  else if (args.Length > 0 && args[0] == "/groups")
		new SoapFormatter().Serialize(opStream, theWAB.MailingLists);
	  // With no matching argument the stream stays empty and only the declaration is printed.
	  opStream.Position = 0;
	  Console.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + new System.IO.StreamReader(opStream).ReadToEnd());
	} finally {
	  // Releases the WAB even when reading fails; cleanup errors are swallowed.
	  if (theWAB != null) { try { theWAB.__dtor(); theWAB = null; } catch {} }
	}
  }
}
}
