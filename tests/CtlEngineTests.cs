/*
 * Checks the template engine. Each template is written to a temporary file, compiled with
 * CtlScript.CreateCtlScriptInstance, and executed into a StringWriter against a Context built from
 * a Hashtable of references. The tests cover references with properties, methods and indexers,
 * #set, #if chains, #foreach, escapes and comments, and missing values. They also cover
 * culture-independent numbers and how syntax errors are reported. Values set by #set land in the
 * Hashtable that was passed in, and the tests read them from there afterwards.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using PELRITRO.CtlEngine;
using Xunit;

namespace Tests
{
	public class CtlEngineTests
	{
		/// <summary>
		/// Scripts load only from files, so each template goes through a temporary file, and
		/// finally deletes it even when compiling or executing throws.
		/// </summary>
		static string Render(string template, Hashtable references)
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, template);
				StringWriter output = new StringWriter();
				CtlScript.CreateCtlScriptInstance(file).Execute(new Context(references), output);
				return output.ToString();
			}
			finally { File.Delete(file); }
		}

		static Hashtable Refs()
		{
			// A string, an int and a list, enough for properties, arithmetic, indexers and loops.
			return new Hashtable { { "name", "World" }, { "count", 3 }, { "items", new ArrayList { "a", "b", "c" } } };
		}

		[Fact]
		public void ReferencesWithPropertyMethodAndIndex()
		{
			// A $ not followed by a name, or followed by a digit, is written as plain text, and
			// ${...} ends a reference before the text that follows it.
			Assert.Equal("Hello World, 5 WORLD a/c, 3. $ and $5 stay.",
				Render("Hello $name, ${name.Length} $name.ToUpperInvariant() $items[0]/${items[2]}, $items.Count. $ and $5 stay.", Refs()));
		}

		[Fact]
		public void SetWithArithmeticAndStrings()
		{
			Hashtable references = Refs();
			// Usual precedence applies: 3 * 2 + 1 gives 7 and 10 % 3 gives 1, while + with a
			// string concatenates.
			Assert.Equal("7 1 Hi World.", Render("#set ($n = $count * 2 + 1)$n #set ($m = 10 % $count)$m #set ($g = \"Hi \" + $name)$g.", references));
			// The result is stored in the caller's Hashtable as a boxed int, not as text.
			Assert.Equal(7, references["n"]);
		}

		[Fact]
		public void IfElseIfElseWithLogicAndComparisons()
		{
			// Uses both the word forms (and, or, not) and the symbol forms (&&, ||, !) so that
			// each is parsed.
			const string template = "#if ($count > 5 and not $flag)big#elseif ($count == 3 or $flag)three#elseif ($count <= 1 && !$flag)small#else other#end";
			Hashtable references = Refs();
			references["flag"] = false;
			// count 3 fails the first branch and matches the second. 9 takes the first branch and
			// 0 the third, while 4 falls through to #else and keeps the space after it.
			Assert.Equal("three", Render(template, references));
			references["count"] = 9;
			Assert.Equal("big", Render(template, references));
			references["count"] = 0;
			Assert.Equal("small", Render(template, references));
			references["count"] = 4;
			Assert.Equal(" other", Render(template, references));
			Assert.Equal("yes", Render("#if ($name != \"x\" || $count >= 5)yes#end", references));
		}

		[Fact]
		public void ForeachOverAList()
		{
			Assert.Equal("[a][b][c]", Render("#foreach ($item in $items)[$item]#end", Refs()));
			// Any enumerable works, not only lists with an indexer, as the Queue shows.
			Assert.Equal("[a][b]", Render("#foreach ($item in $queue)[$item]#end", new Hashtable { { "queue", new Queue(new[] { "a", "b" }) } }));
			// An error in one pass is not dropped.
			Assert.Throws<TargetInvocationException>(() => Render("#foreach ($item in $items)[$item.Chars[1]]#end", new Hashtable { { "items", new ArrayList { "ab", "c" } } }));
		}

		[Fact]
		public void MissingValuesWriteNothingAndLeaveNoStepsBehind()
		{
			// A missing reference, property, method or index writes nothing, and null compared
			// with == is false, while with != it is true.
			Assert.Equal("[][][][]y", Render("[$none.Length][$name.Nope][$name.Nope()][$none[0]]#if ($none == 1)x#end#if ($none != 1)y#end", Refs()));
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, "$s.Chars[2].ToString().Length.");
				CtlScript script = CtlScript.CreateCtlScriptInstance(file);
				// Index 2 is past the end of "a", so this run throws. Running the same compiled
				// script on "abc" must still give 'c', then "c", then 1, then "1.", so a failed
				// run leaves nothing behind.
				Assert.Throws<TargetInvocationException>(() => script.Execute(new Context(new Hashtable { { "s", "a" } }), new StringWriter()));
				StringWriter output = new StringWriter();
				script.Execute(new Context(new Hashtable { { "s", "abc" } }), output);
				Assert.Equal("1.", output.ToString());
			}
			finally { File.Delete(file); }
		}

		[Fact]
		public void FloatsAndLongsInExpressionsOnACommaCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// Under a culture whose decimal separator is a comma, 2.5 must still read as two and a
			// half, so 2.5 * 2 renders as 5.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try { Assert.Equal("5.", Render("#set ($x = 2.5 * 2)$x.", Refs())); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }
			// A long compares with a double literal, and a long of 5 counts as true on its own in
			// #if.
			Assert.Equal("yes yes", Render("#if ($big > 1.5)yes#end #if ($big)yes#end", new Hashtable { { "big", 5L } }));
		}

		[Fact]
		public void EmptyContextAndMissingFile()
		{
			// A Context made without a Hashtable takes values through its indexer.
			Context context = new Context();
			context["name"] = "World";
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, "Hi $name.");
				StringWriter output = new StringWriter();
				CtlScript.CreateCtlScriptInstance(file).Execute(context, output);
				Assert.Equal("Hi World.", output.ToString());
			}
			finally { File.Delete(file); }
			// The finally above already deleted the file, so this call must throw
			// FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => CtlScript.CreateCtlScriptInstance(file).Execute(new Context(), new StringWriter()));
		}

		[Fact]
		public void EscapesAndComments()
		{
			// A backslash escapes $, # and itself, and ## drops the rest of the line but keeps its
			// newline.
			Assert.Equal("a $name # \\ b\nc", Render("a \\$name \\# \\\\ b## dropped\nc", Refs()));
		}

		[Fact]
		public void BracketsAfterAReferenceStayTextAndStringsTakeEscapedQuotes()
		{
			// Bracketed text with spaces after a reference is not an index, so it stays as text.
			Assert.Equal("Note World[see below] ok\n", Render("Note $name[see below] ok\n", Refs()));
			// Double-quoted and single-quoted strings each accept a backslash-escaped quote of
			// their own kind.
			Assert.Equal("say \"hi\" it's.", Render("#set ($s = \"say \\\"hi\\\"\")#set ($t = 'it\\'s')$s $t.", Refs()));
		}

		[Fact]
		public void SyntaxErrorIsReportedAndExecuteReturns()
		{
			TextWriter error = Console.Error;
			StringWriter reported = new StringWriter();
			// Syntax errors are written to Console.Error, so it is captured here and restored in
			// finally even if an assertion fails.
			Console.SetError(reported);
			try
			{
				string output = Render("A #set ($y = ) B", Refs());
				// Text before the bad #set is still written, and Execute returns instead of
				// throwing.
				Assert.StartsWith("A ", output);
			}
			finally { Console.SetError(error); }
			Assert.Contains("unexpected token: )", reported.ToString());
		}
	}
}
