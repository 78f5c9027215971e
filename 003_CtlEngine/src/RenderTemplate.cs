namespace PELRITRO.CtlEngine {
	using System;
	using System.Collections;

	/// <summary>
	/// The library's example: renders a template file with the name=value pairs of the command line
	/// (a number becomes an int, a value with commas a list) and prints the result.
	/// Usage: CtlEngine.exe TEMPLATE [name=value ...]
	/// </summary>
	public class RenderTemplate {
		public static void Main(string[] args) {
			Hashtable references = new Hashtable();
			for (int i = 1; i < args.Length; i++) {
				int eq = args[i].IndexOf('=');
				string value = args[i].Substring(eq + 1);
				int number;
				if (value.IndexOf(',') >= 0) {
					references[args[i].Substring(0, eq)] = new ArrayList(value.Split(','));
				}
				else if (int.TryParse(value, out number)) {
					references[args[i].Substring(0, eq)] = number;
				}
				else {
					references[args[i].Substring(0, eq)] = value;
				}
			}
			CtlScript.CreateCtlScriptInstance(args[0]).Execute(new Context(references), Console.Out);
		}
	}
}
