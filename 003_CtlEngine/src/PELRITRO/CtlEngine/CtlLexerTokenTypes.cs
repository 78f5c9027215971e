/*
 * Assigns the integer codes for every token kind and tree-node kind of the template language.
 * CtlParser declares the same names with the same values, compares LA(1) against them and tags the
 * nodes it builds with them, so both lists must change together, and CtlParser.tokenNames_ must
 * keep one name at each code's index.
 */
namespace  PELRITRO.CtlEngine {
	public class CtlLexerTokenTypes
	{
		/// <summary>
		/// Codes 0 and 2 are not assigned; CtlParser.tokenNames_ holds placeholder names at those
		/// positions so that index still equals code.
		/// </summary>
		public const int EOF = 1;
		public const int NULL_TREE_LOOKAHEAD = 3;
		public const int SINGLELINE_COMMENT = 4;
		public const int REFERENCE = 5;
		public const int END_FORMAL_REFERENCE = 6;
		public const int INDEXER = 7;
		public const int PROPERTY = 8;
		public const int METHOD = 9;
		public const int ESCAPEDDIRECTIVE = 10;
		public const int ESCAPEDREFERENCE = 11;
		public const int DOUBLEESCAPE = 12;
		public const int WS = 13;
		public const int PCDATA = 14;
		public const int LPAREN = 15;
		public const int RPAREN = 16;
		public const int EQUALS = 17;
		public const int LET = 18;
		public const int GT = 19;
		public const int LTE = 20;
		public const int GTE = 21;
		public const int NE = 22;
		public const int OR = 23;
		public const int AND = 24;
		public const int NOT = 25;
		public const int IN = 26;
		public const int SET_DIRECTIVE = 27;
		public const int IF_DIRECTIVE = 28;
		public const int ELSEIF_DIRECTIVE = 29;
		public const int ELSE_DIRECTIVE = 30;
		public const int END_DIRECTIVE = 31;
		public const int FOREACH_DIRECTIVE = 32;
		public const int INT = 33;
		public const int BOOLEAN = 34;
		public const int FLOAT = 35;
		public const int STRING = 36;
		/// <summary>
		/// PLUS through MOD must stay consecutive (37 to 41) because the parser's expression rule
		/// recognizes an arithmetic operator with a single range check on these values.
		/// </summary>
		public const int PLUS = 37;
		public const int STAR = 38;
		public const int MINUS = 39;
		public const int DIV = 40;
		public const int MOD = 41;
		public const int ESCAPE = 42;
		public const int ESCqs = 43;
		public const int IDENTIFIER = 44;
		public const int IDENTIFIERCHAR = 45;
		public const int ALPHACHAR = 46;
		/// <summary>
		/// TEMPLATE, IFDIRECTIVE, IF_BLOCK, ELSE_IF_BLOCK, ELSE_BLOCK and CONDITION are created by
		/// the parser as grouping nodes and never matched from input; CONDITION = 53 is also the
		/// maximum node type given to the AST factory.
		/// </summary>
		public const int TEMPLATE = 47;
		public const int IFDIRECTIVE = 48;
		public const int IF_THEN_BLOCK = 49;
		public const int IF_BLOCK = 50;
		public const int ELSE_IF_BLOCK = 51;
		public const int ELSE_BLOCK = 52;
		public const int CONDITION = 53;
	}
}
