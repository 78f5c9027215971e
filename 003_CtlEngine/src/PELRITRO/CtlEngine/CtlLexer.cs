namespace PELRITRO.CtlEngine {
	using System.Collections;
	using System.IO;
	using System.Text;
	using System.Text.RegularExpressions;
	using antlr;

	/// <summary>
	/// Splits a template into the tokens of CtlLexerTokenTypes. Plain text is PCDATA; "##" starts a
	/// comment to the end of the line; "\$", "\#" and "\\" give the escaped character. A reference
	/// is $name or ${name} with [n] indexers, .name properties and () method calls; the directives
	/// #set, #if, #elseif and #foreach are followed by an expression in parentheses, and #else and
	/// #end stand alone. A "$", "." or "#" that starts none of these stays text.
	/// </summary>
	public class CtlLexer : TokenStream {
		private string text;
		private int pos;
		private int line = 1;
		private int lineStart;
		// Open parentheses of the directive expression being read; 0 in text.
		private int depth;
		private Queue pending = new Queue();

		public CtlLexer(TextReader input) {
			text = input.ReadToEnd();
		}

		public Token nextToken() {
			if (pending.Count == 0) {
				if (depth > 0) {
					ReadExpression();
				}
				else {
					ReadText();
				}
			}
			return (Token) pending.Dequeue();
		}

		private char Peek(int offset) {
			return pos + offset < text.Length ? text[pos + offset] : '\0';
		}

		private static bool IsNameStart(char c) {
			return char.IsLetter(c) || c == '_';
		}

		private static bool IsNameChar(char c) {
			return char.IsLetterOrDigit(c) || c == '_' || c == '-';
		}

		private void Emit(int type, string tokenText, int start) {
			pending.Enqueue(new Token(type, tokenText, line, start - lineStart + 1));
		}

		private void Advance(int count) {
			for (int i = 0; i < count && pos < text.Length; i++, pos++) {
				if (text[pos] == '\n') {
					line++;
					lineStart = pos + 1;
				}
			}
		}

		private string ReadName() {
			int start = pos;
			while (IsNameChar(Peek(0))) {
				pos++;
			}
			return text.Substring(start, pos - start);
		}

		private bool StartsWith(string s) {
			return string.CompareOrdinal(text, pos, s, 0, s.Length) == 0;
		}

		/// <summary>
		/// Reads plain text up to the next token that is not plain text, and that token.
		/// </summary>
		private void ReadText() {
			StringBuilder plain = new StringBuilder();
			int plainStart = pos;
			while (pos < text.Length) {
				char c = Peek(0);
				int start = pos;
				if (c == '#' && Peek(1) == '#') {
					FlushText(plain, plainStart);
					while (pos < text.Length && Peek(0) != '\n') {
						pos++;
					}
					continue;
				}
				if (c == '\\' && (Peek(1) == '$' || Peek(1) == '#' || Peek(1) == '\\')) {
					FlushText(plain, plainStart);
					Emit(CtlLexerTokenTypes.PCDATA, Peek(1).ToString(), start);
					pos += 2;
					return;
				}
				if (c == '$' && (IsNameStart(Peek(1)) || (Peek(1) == '{' && IsNameStart(Peek(2))))) {
					FlushText(plain, plainStart);
					ReadReference();
					return;
				}
				if (c == '#' && ReadDirective(plain, plainStart)) {
					return;
				}
				if (plain.Length == 0) {
					plainStart = pos;
				}
				plain.Append(c);
				Advance(1);
			}
			FlushText(plain, plainStart);
			Emit(CtlLexerTokenTypes.EOF, "<EOF>", pos);
		}

		private void FlushText(StringBuilder plain, int start) {
			if (plain.Length > 0) {
				Emit(CtlLexerTokenTypes.PCDATA, plain.ToString(), start);
				plain.Length = 0;
			}
		}

		private static readonly string[] Directives = { "#elseif", "#else", "#end", "#set", "#if", "#foreach" };
		private static readonly int[] DirectiveTypes = {
			CtlLexerTokenTypes.ELSEIF_DIRECTIVE, CtlLexerTokenTypes.ELSE_DIRECTIVE, CtlLexerTokenTypes.END_DIRECTIVE,
			CtlLexerTokenTypes.SET_DIRECTIVE, CtlLexerTokenTypes.IF_DIRECTIVE, CtlLexerTokenTypes.FOREACH_DIRECTIVE };

		/// <summary>
		/// Reads a directive at "#"; the four that take an expression go on with its "(".
		/// </summary>
		private bool ReadDirective(StringBuilder plain, int plainStart) {
			for (int i = 0; i < Directives.Length; i++) {
				string name = Directives[i];
				if (!StartsWith(name) || IsNameChar(Peek(name.Length))) {
					continue;
				}
				FlushText(plain, plainStart);
				Emit(DirectiveTypes[i], name, pos);
				pos += name.Length;
				if (DirectiveTypes[i] != CtlLexerTokenTypes.ELSE_DIRECTIVE && DirectiveTypes[i] != CtlLexerTokenTypes.END_DIRECTIVE) {
					while (Peek(0) == ' ' || Peek(0) == '\t') {
						pos++;
					}
					if (Peek(0) == '(') {
						Emit(CtlLexerTokenTypes.LPAREN, "(", pos);
						pos++;
						depth = 1;
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// $name or ${name}, then its indexer, properties, methods and the closing brace.
		/// </summary>
		private void ReadReference() {
			int start = pos;
			pos++;
			bool formal = Peek(0) == '{';
			if (formal) {
				pos++;
			}
			Emit(CtlLexerTokenTypes.REFERENCE, ReadName(), start);
			ReadIndexer();
			while (Peek(0) == '.' && IsNameStart(Peek(1))) {
				start = ++pos;
				Emit(CtlLexerTokenTypes.PROPERTY, ReadName(), start);
				if (Peek(0) == '(' && Peek(1) == ')') {
					Emit(CtlLexerTokenTypes.METHOD, "()", pos);
					pos += 2;
				}
				else {
					ReadIndexer();
				}
			}
			if (formal && Peek(0) == '}') {
				Emit(CtlLexerTokenTypes.END_FORMAL_REFERENCE, "}", pos);
				pos++;
			}
		}

		// Only "[" digits "]" is an indexer; anything else after a reference stays text.
		private static readonly Regex Indexer = new Regex(@"\G\[[ \t]*([0-9]+)[ \t]*\]");

		private void ReadIndexer() {
			Match index = Indexer.Match(text, pos);
			if (!index.Success) {
				return;
			}
			Emit(CtlLexerTokenTypes.INDEXER, index.Groups[1].Value, pos);
			pos += index.Length;
		}

		private static readonly string[] Operators = { "==", "!=", "<=", ">=", "&&", "||", "=", "<", ">", "!", "+", "*", "-", "/", "%" };
		private static readonly int[] OperatorTypes = {
			CtlLexerTokenTypes.EQUALS, CtlLexerTokenTypes.NE, CtlLexerTokenTypes.LTE, CtlLexerTokenTypes.GTE,
			CtlLexerTokenTypes.AND, CtlLexerTokenTypes.OR, CtlLexerTokenTypes.EQUALS, CtlLexerTokenTypes.LET,
			CtlLexerTokenTypes.GT, CtlLexerTokenTypes.NOT, CtlLexerTokenTypes.PLUS, CtlLexerTokenTypes.STAR,
			CtlLexerTokenTypes.MINUS, CtlLexerTokenTypes.DIV, CtlLexerTokenTypes.MOD };

		/// <summary>
		/// Reads one token of a directive's expression; white space is skipped.
		/// </summary>
		private void ReadExpression() {
			while (char.IsWhiteSpace(Peek(0))) {
				Advance(1);
			}
			int start = pos;
			char c = Peek(0);
			if (pos >= text.Length) {
				Emit(CtlLexerTokenTypes.EOF, "<EOF>", pos);
				depth = 0;
			}
			else if (c == '(') {
				Emit(CtlLexerTokenTypes.LPAREN, "(", pos++);
				depth++;
			}
			else if (c == ')') {
				Emit(CtlLexerTokenTypes.RPAREN, ")", pos++);
				depth--;
			}
			else if (c == '$' && (IsNameStart(Peek(1)) || (Peek(1) == '{' && IsNameStart(Peek(2))))) {
				ReadReference();
			}
			else if (c == '"' || c == '\'') {
				// A backslash inside a string literal takes the next character.
				StringBuilder literal = new StringBuilder();
				for (Advance(1); pos < text.Length && Peek(0) != c; Advance(1)) {
					if (Peek(0) == '\\' && pos + 1 < text.Length) {
						Advance(1);
					}
					literal.Append(Peek(0));
				}
				Emit(CtlLexerTokenTypes.STRING, literal.ToString(), start);
				Advance(1);
			}
			else if (char.IsDigit(c)) {
				while (char.IsDigit(Peek(0))) {
					pos++;
				}
				bool isFloat = Peek(0) == '.' && char.IsDigit(Peek(1));
				if (isFloat) {
					pos++;
					while (char.IsDigit(Peek(0))) {
						pos++;
					}
				}
				Emit(isFloat ? CtlLexerTokenTypes.FLOAT : CtlLexerTokenTypes.INT, text.Substring(start, pos - start), start);
			}
			else if (IsNameStart(c)) {
				string word = ReadName();
				switch (word) {
					case "and": Emit(CtlLexerTokenTypes.AND, word, start); break;
					case "or": Emit(CtlLexerTokenTypes.OR, word, start); break;
					case "not": Emit(CtlLexerTokenTypes.NOT, word, start); break;
					case "in": Emit(CtlLexerTokenTypes.IN, word, start); break;
					case "true":
					case "false": Emit(CtlLexerTokenTypes.BOOLEAN, word, start); break;
					default: Emit(CtlLexerTokenTypes.IDENTIFIER, word, start); break;
				}
			}
			else {
				for (int i = 0; i < Operators.Length; i++) {
					if (StartsWith(Operators[i])) {
						Emit(OperatorTypes[i], Operators[i], start);
						pos += Operators[i].Length;
						return;
					}
				}
				// A character that starts no token is passed on for the parser to report.
				Emit(CtlLexerTokenTypes.PCDATA, c.ToString(), start);
				pos++;
			}
		}
	}
}
