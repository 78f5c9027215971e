// $ANTLR 2.7.3: ""ctlSyntax.g"" -> "ctlTokenTypes.cs"$

public class ctlTokenTypes
 {
	/// <summary>
	/// These numbers differ from CtlTreeWalker's constants, for example REFERENCE is 9 here and 5
	/// there, so a type from one set does not match the other.
	/// </summary>
	public const int EOF = 1;
	public const int NULL_TREE_LOOKAHEAD = 3;
	public const int SET = 4;
	public const int RETRIEVE = 5;
	public const int PRINT = 6;
	public const int TEMPLATE = 7;
	public const int PCDATA = 8;
	public const int REFERENCE = 9;
	public const int SET_DIRECTIVE = 10;
	public const int LPAREN = 11;
	public const int EQUALS = 12;
	public const int EXPR = 13;
	public const int RPAREN = 14;
}
