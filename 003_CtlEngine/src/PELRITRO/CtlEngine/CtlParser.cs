/*
 * Parses the template language's token stream into an antlr AST by recursive descent, with one
 * token of lookahead. template() is the entry rule: it reads one or more fragments (text,
 * references, and set, if or foreach directives), and the directive rules call template() again
 * for their bodies, so nesting is handled by recursion. Each rule builds its subtree in a local
 * ASTPair and hands it back through the inherited returnAST field, which every rule clears on
 * entry, so a caller must read it right after the call and before invoking another rule.
 * Punctuation such as LPAREN, RPAREN, EQUALS and IN, and the IF, ELSEIF and ELSE keywords, are
 * matched but left out of the tree, while synthesized nodes such as TEMPLATE, IF_BLOCK and
 * CONDITION group children. Every rule recovers from a RecognitionException by itself: it reports
 * it, skips to a token in its own recovery set and returns null if the failure came before its
 * subtree was stored.
 */
using antlr;
using Hashtable				= System.Collections.Hashtable;
using IDictionary			= System.Collections.IDictionary;
using DictionaryEntry		= System.Collections.DictionaryEntry;
using ArrayList				= System.Collections.ArrayList;
using TokenBuffer			= antlr.TokenBuffer;
using TokenStreamException	= antlr.TokenStreamException;
using TokenStreamIOException= antlr.TokenStreamIOException;
using ANTLRException		= antlr.ANTLRException;
using LLkParser				= antlr.LLkParser;
using Token					= antlr.Token;
using TokenStream			= antlr.TokenStream;
using RecognitionException	= antlr.RecognitionException;
using NoViableAltException	= antlr.NoViableAltException;
using MismatchedTokenException = antlr.MismatchedTokenException;
using SemanticException		= antlr.SemanticException;
using ParserSharedInputState = antlr.ParserSharedInputState;
using BitSet				= antlr.collections.impl.BitSet;
using AST = antlr.collections.AST;
using ASTPair = antlr.ASTPair;
using ASTFactory = antlr.ASTFactory;
using ASTArray = antlr.collections.impl.ASTArray;


namespace PELRITRO.CtlEngine {
public class CtlParser : antlr.LLkParser
{
	/// <summary>
	/// Same values as CtlLexerTokenTypes; the switch statements and LA(1) tests below depend on
	/// them matching the codes carried by incoming tokens.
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
	/// PLUS through MOD stay consecutive so that expression() can test for any arithmetic operator
	/// with one range comparison.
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
	public const int TEMPLATE = 47;
	/// <summary>
	/// These codes only label nodes the rules create with astFactory.create; no rule matches them
	/// as input tokens.
	/// </summary>
	public const int IFDIRECTIVE = 48;
	public const int IF_THEN_BLOCK = 49;
	public const int IF_BLOCK = 50;
	public const int ELSE_IF_BLOCK = 51;
	public const int ELSE_BLOCK = 52;
	public const int CONDITION = 53;


		/// <summary>
		/// Installs the token-name table used when errors print token types, then prepares the AST
		/// factory; every constructor either calls this or chains to one that does, so each
		/// instance gets both.
		/// </summary>
		protected void initialize()
		{
			tokenNames = tokenNames_;
			initializeFactory();
		}


		/// <summary>
		/// k is the lookahead depth handed to LLkParser; the public constructors pass 1 because
		/// every decision in the rules below looks only at LA(1) and LT(1).
		/// </summary>
		protected CtlParser(TokenBuffer tokenBuf, int k) : base(tokenBuf, k)
		{
			initialize();
		}

		public CtlParser(TokenBuffer tokenBuf) : this(tokenBuf,1)
		{
		}

		protected CtlParser(TokenStream lexer, int k) : base(lexer,k)
		{
			initialize();
		}

		public CtlParser(TokenStream lexer) : this(lexer,1)
		{
		}

		/// <summary>
		/// Builds a parser over an existing shared input state, again with lookahead 1.
		/// </summary>
		public CtlParser(ParserSharedInputState state) : base(state,1)
		{
			initialize();
		}

	/// <summary>
	/// Entry rule: parses one or more fragments and wraps them under a synthesized TEMPLATE node,
	/// which it leaves in returnAST. It is also called for every if, elseif, else and foreach body.
	/// </summary>
	public void template() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST template_AST = null;
		
		try {      // for error handling
			{ // ( ... )+
			// _cnt8 counts the fragments parsed, which lets the loop tell an empty body, an error,
			// from the normal end of a non-empty one.
			int _cnt8=0;
			for(;;) {
				// tokenSet_0_ holds the token types this loop accepts as the start of a fragment.
				// The first token outside it ends the loop and is left for the caller, which is
				// how a nested body stops before its closing directive.
				if ((tokenSet_0_.member(LA(1)))) {
					fragment();
					astFactory.addASTChild(currentAST, returnAST);
				}
				else {
					// Zero fragments raises NoViableAltException, so a template, and with it any
					// if, elseif, else or foreach body, cannot be empty.
					if (_cnt8 >= 1) { goto _loop8; } else {throw new NoViableAltException(LT(1), getFilename());}
				}
				
				_cnt8++;
			}
			_loop8:;
			}  // ( ... )+
			template_AST = (AST)currentAST.root;
			// Wraps the collected fragments under a new TEMPLATE node; for example fragments
			// PCDATA and REFERENCE become TEMPLATE(PCDATA, REFERENCE).
			template_AST = astFactory.make( (new ASTArray(2)).add(astFactory.create(TEMPLATE,"TEMPLATE")).add(template_AST));
			currentAST.root = template_AST;
			// Points currentAST.child at the new root's last child so that further addASTChild
			// calls would append after it. The same sequence follows every synthesized node in
			// this parser.
			if ( (null != template_AST) && (null != template_AST.getFirstChild()) )
				currentAST.child = template_AST.getFirstChild();
			else
				currentAST.child = template_AST;
			currentAST.advanceChildToEnd();
			template_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			// consume() drops the offending token first so recovery always advances; consumeUntil
			// then skips to a token in tokenSet_1_, this rule's resynchronization set.
			consume();
			consumeUntil(tokenSet_1_);
		}
		// On recovery template_AST is still null. fragment() catches its own errors, so the only
		// RecognitionException that reaches this handler is the empty-body one, thrown before the
		// wrapping step.
		returnAST = template_AST;
}

	/// <summary>
	/// Dispatches on the single lookahead token: PCDATA becomes a leaf, REFERENCE goes to
	/// reference(), and the three directive openers go to directive(). Any other token is a
	/// NoViableAltException, handled by this rule's own recovery.
	/// </summary>
	public void fragment() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST fragment_AST = null;
		
		try {      // for error handling
			switch ( LA(1) )
			{
			case PCDATA:
			{
				AST tmp2_AST = null;
				tmp2_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp2_AST);
				match(PCDATA);
				break;
			}
			case REFERENCE:
			{
				reference();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			case SET_DIRECTIVE:
			case IF_DIRECTIVE:
			case FOREACH_DIRECTIVE:
			{
				directive();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			fragment_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_2_);
		}
		returnAST = fragment_AST;
}

	/// <summary>
	/// Builds REFERENCE as root with, in this order, an optional INDEXER child, any number of
	/// PROPERTY subtrees and an optional END_FORMAL_REFERENCE child. For example REFERENCE INDEXER
	/// PROPERTY METHOD END_FORMAL_REFERENCE gives REFERENCE(INDEXER, PROPERTY(METHOD),
	/// END_FORMAL_REFERENCE).
	/// </summary>
	public void reference() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST reference_AST = null;
		
		try {      // for error handling
			AST tmp3_AST = null;
			tmp3_AST = astFactory.create(LT(1));
			// makeASTRoot makes this REFERENCE node the parent of every child added later in the
			// rule.
			astFactory.makeASTRoot(currentAST, tmp3_AST);
			match(REFERENCE);
			switch ( LA(1) )
			{
			case INDEXER:
			{
				AST tmp4_AST = null;
				tmp4_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp4_AST);
				match(INDEXER);
				break;
			}
			// These are the tokens that may follow a reference that has no indexer; seeing one
			// means INDEXER is simply absent. Any other token, including a second INDEXER, fails
			// here.
			case REFERENCE:
			case END_FORMAL_REFERENCE:
			case PROPERTY:
			case PCDATA:
			case RPAREN:
			case EQUALS:
			case LET:
			case GT:
			case LTE:
			case GTE:
			case NE:
			case OR:
			case AND:
			case SET_DIRECTIVE:
			case IF_DIRECTIVE:
			case ELSEIF_DIRECTIVE:
			case ELSE_DIRECTIVE:
			case END_DIRECTIVE:
			case FOREACH_DIRECTIVE:
			case PLUS:
			case STAR:
			case MINUS:
			case DIV:
			case MOD:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			{
			// Each PROPERTY token starts a property() subtree appended under REFERENCE; the loop
			// ends at the first token that is not PROPERTY.
			for (;;)
			{
				if ((LA(1)==PROPERTY))
				{
					property();
					astFactory.addASTChild(currentAST, returnAST);
				}
				else
				{
					goto _loop5;
				}
				
			}
			_loop5:;
			} // ( ... )*
			switch ( LA(1) )
			{
			case END_FORMAL_REFERENCE:
			{
				AST tmp6_AST = null;
				tmp6_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp6_AST);
				match(END_FORMAL_REFERENCE);
				break;
			}
			// The first follow list without PROPERTY, since no PROPERTY can remain once the
			// property loop has ended.
			case REFERENCE:
			case PCDATA:
			case RPAREN:
			case EQUALS:
			case LET:
			case GT:
			case LTE:
			case GTE:
			case NE:
			case OR:
			case AND:
			case SET_DIRECTIVE:
			case IF_DIRECTIVE:
			case ELSEIF_DIRECTIVE:
			case ELSE_DIRECTIVE:
			case END_DIRECTIVE:
			case FOREACH_DIRECTIVE:
			case PLUS:
			case STAR:
			case MINUS:
			case DIV:
			case MOD:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			reference_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_3_);
		}
		returnAST = reference_AST;
}

	/// <summary>
	/// Routes SET_DIRECTIVE, IF_DIRECTIVE and FOREACH_DIRECTIVE to their rules and passes the
	/// subtree through unchanged; it adds no node of its own.
	/// </summary>
	public void directive() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST directive_AST = null;
		
		try {      // for error handling
			switch ( LA(1) )
			{
			case SET_DIRECTIVE:
			{
				setdirective();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			case IF_DIRECTIVE:
			{
				ifdirective();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			case FOREACH_DIRECTIVE:
			{
				foreachdirective();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			directive_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_2_);
		}
		returnAST = directive_AST;
}

	/// <summary>
	/// Makes PROPERTY a root with at most one child, INDEXER or METHOD, never both. The follow list
	/// includes PROPERTY, so a chain of properties returns to the loop in reference().
	/// </summary>
	public void property() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST property_AST = null;
		
		try {      // for error handling
			AST tmp7_AST = null;
			tmp7_AST = astFactory.create(LT(1));
			astFactory.makeASTRoot(currentAST, tmp7_AST);
			match(PROPERTY);
			switch ( LA(1) )
			{
			case INDEXER:
			{
				AST tmp8_AST = null;
				tmp8_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp8_AST);
				match(INDEXER);
				break;
			}
			case METHOD:
			{
				AST tmp9_AST = null;
				tmp9_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp9_AST);
				match(METHOD);
				break;
			}
			case REFERENCE:
			case END_FORMAL_REFERENCE:
			case PROPERTY:
			case PCDATA:
			case RPAREN:
			case EQUALS:
			case LET:
			case GT:
			case LTE:
			case GTE:
			case NE:
			case OR:
			case AND:
			case SET_DIRECTIVE:
			case IF_DIRECTIVE:
			case ELSEIF_DIRECTIVE:
			case ELSE_DIRECTIVE:
			case END_DIRECTIVE:
			case FOREACH_DIRECTIVE:
			case PLUS:
			case STAR:
			case MINUS:
			case DIV:
			case MOD:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			property_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_4_);
		}
		returnAST = property_AST;
}

	/// <summary>
	/// Expects SET_DIRECTIVE LPAREN REFERENCE EQUALS expression RPAREN and yields
	/// SET_DIRECTIVE(REFERENCE, expression), checking the parentheses and EQUALS without keeping
	/// them. The target is taken as a bare REFERENCE token rather than through reference(), so an
	/// INDEXER or PROPERTY after it makes match(EQUALS) fail.
	/// </summary>
	public void setdirective() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST setdirective_AST = null;
		
		try {      // for error handling
			AST tmp10_AST = null;
			tmp10_AST = astFactory.create(LT(1));
			astFactory.makeASTRoot(currentAST, tmp10_AST);
			match(SET_DIRECTIVE);
			match(LPAREN);
			AST tmp12_AST = null;
			tmp12_AST = astFactory.create(LT(1));
			astFactory.addASTChild(currentAST, tmp12_AST);
			match(REFERENCE);
			match(EQUALS);
			expression();
			astFactory.addASTChild(currentAST, returnAST);
			match(RPAREN);
			setdirective_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_2_);
		}
		returnAST = setdirective_AST;
}

	/// <summary>
	/// Collects IF_BLOCK, any ELSE_IF_BLOCKs, an optional ELSE_BLOCK and the END_DIRECTIVE leaf,
	/// then wraps them under IFDIRECTIVE, giving for example IFDIRECTIVE(IF_BLOCK, ELSE_IF_BLOCK,
	/// ELSE_BLOCK, END_DIRECTIVE).
	/// </summary>
	public void ifdirective() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST ifdirective_AST = null;
		
		try {      // for error handling
			ifBlock();
			astFactory.addASTChild(currentAST, returnAST);
			{ // ( ... )*
			for (;;)
			{
				if ((LA(1)==ELSEIF_DIRECTIVE))
				{
					elseIfBlock();
					astFactory.addASTChild(currentAST, returnAST);
				}
				else
				{
					goto _loop19;
				}
				
			}
			_loop19:;
			} // ( ... )*
			{
			// After the elseif chain only ELSE_DIRECTIVE or END_DIRECTIVE may come; any other
			// token is reported as NoViableAltException.
			switch ( LA(1) )
			{
			case ELSE_DIRECTIVE:
			{
				elseBlock();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			case END_DIRECTIVE:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			}
			// endIfBlock runs on both paths, so END_DIRECTIVE is required whether or not an else
			// block was present.
			endIfBlock();
			astFactory.addASTChild(currentAST, returnAST);
			ifdirective_AST = (AST)currentAST.root;
			ifdirective_AST = astFactory.make( (new ASTArray(2)).add(astFactory.create(IFDIRECTIVE,"IFDIRECTIVE")).add(ifdirective_AST));
			currentAST.root = ifdirective_AST;
			if ( (null != ifdirective_AST) && (null != ifdirective_AST.getFirstChild()) )
				currentAST.child = ifdirective_AST.getFirstChild();
			else
				currentAST.child = ifdirective_AST;
			currentAST.advanceChildToEnd();
			ifdirective_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_2_);
		}
		returnAST = ifdirective_AST;
}

	/// <summary>
	/// Expects FOREACH_DIRECTIVE LPAREN REFERENCE IN reference RPAREN body END_DIRECTIVE and builds
	/// FOREACH_DIRECTIVE(REFERENCE, reference subtree, TEMPLATE, END_DIRECTIVE). The loop variable
	/// is a bare REFERENCE token while the collection goes through reference(), so only the
	/// collection may carry an indexer or properties; LPAREN, IN and RPAREN are not kept.
	/// </summary>
	public void foreachdirective() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST foreachdirective_AST = null;
		
		try {      // for error handling
			AST tmp16_AST = null;
			tmp16_AST = astFactory.create(LT(1));
			astFactory.makeASTRoot(currentAST, tmp16_AST);
			match(FOREACH_DIRECTIVE);
			match(LPAREN);
			AST tmp18_AST = null;
			tmp18_AST = astFactory.create(LT(1));
			astFactory.addASTChild(currentAST, tmp18_AST);
			match(REFERENCE);
			match(IN);
			reference();
			astFactory.addASTChild(currentAST, returnAST);
			match(RPAREN);
			template();
			astFactory.addASTChild(currentAST, returnAST);
			AST tmp23_AST = null;
			tmp23_AST = astFactory.create(LT(1));
			astFactory.addASTChild(currentAST, tmp23_AST);
			match(END_DIRECTIVE);
			foreachdirective_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_2_);
		}
		returnAST = foreachdirective_AST;
}

	/// <summary>
	/// Parses operand (operator operand)*, where each PLUS, STAR, MINUS, DIV or MOD becomes the new
	/// root over everything built so far. The result is left-associative with no precedence between
	/// operators: INT 1 PLUS INT 2 STAR INT 3 gives STAR(PLUS(1, 2), 3), grouping as (1 + 2) * 3.
	/// </summary>
	public void expression() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST expression_AST = null;
		
		try {      // for error handling
			operand();
			astFactory.addASTChild(currentAST, returnAST);
			{ // ( ... )*
			for (;;)
			{
				// The range test depends on PLUS to MOD being the consecutive codes 37 to 41.
				if (((LA(1) >= PLUS && LA(1) <= MOD)))
				{
					{
					switch ( LA(1) )
					{
					case PLUS:
					{
						AST tmp24_AST = null;
						tmp24_AST = astFactory.create(LT(1));
						astFactory.makeASTRoot(currentAST, tmp24_AST);
						match(PLUS);
						break;
					}
					case STAR:
					{
						AST tmp25_AST = null;
						tmp25_AST = astFactory.create(LT(1));
						astFactory.makeASTRoot(currentAST, tmp25_AST);
						match(STAR);
						break;
					}
					case MINUS:
					{
						AST tmp26_AST = null;
						tmp26_AST = astFactory.create(LT(1));
						astFactory.makeASTRoot(currentAST, tmp26_AST);
						match(MINUS);
						break;
					}
					case DIV:
					{
						AST tmp27_AST = null;
						tmp27_AST = astFactory.create(LT(1));
						astFactory.makeASTRoot(currentAST, tmp27_AST);
						match(DIV);
						break;
					}
					case MOD:
					{
						AST tmp28_AST = null;
						tmp28_AST = astFactory.create(LT(1));
						astFactory.makeASTRoot(currentAST, tmp28_AST);
						match(MOD);
						break;
					}
					default:
					{
						throw new NoViableAltException(LT(1), getFilename());
					}
					 }
					}
					operand();
					astFactory.addASTChild(currentAST, returnAST);
				}
				else
				{
					goto _loop40;
				}
				
			}
			_loop40:;
			} // ( ... )*
			expression_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_5_);
		}
		returnAST = expression_AST;
}

	/// <summary>
	/// Accepts exactly one INT, STRING, FLOAT or BOOLEAN leaf or a reference subtree. There is no
	/// alternative for LPAREN, MINUS or NOT, so parenthesized sub-expressions and unary operators
	/// are not part of this grammar.
	/// </summary>
	public void operand() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST operand_AST = null;
		
		try {      // for error handling
			switch ( LA(1) )
			{
			case INT:
			{
				AST tmp30_AST = null;
				tmp30_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp30_AST);
				match(INT);
				break;
			}
			case REFERENCE:
			{
				reference();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			case STRING:
			{
				AST tmp31_AST = null;
				tmp31_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp31_AST);
				match(STRING);
				break;
			}
			case FLOAT:
			{
				AST tmp32_AST = null;
				tmp32_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp32_AST);
				match(FLOAT);
				break;
			}
			case BOOLEAN:
			{
				AST tmp33_AST = null;
				tmp33_AST = astFactory.create(LT(1));
				astFactory.addASTChild(currentAST, tmp33_AST);
				match(BOOLEAN);
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			operand_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_6_);
		}
		returnAST = operand_AST;
}

	/// <summary>
	/// Matches IF_DIRECTIVE LPAREN condition RPAREN followed by a body, drops the keyword and
	/// parentheses, and builds IF_BLOCK(CONDITION(...), TEMPLATE(...)).
	/// </summary>
	public void ifBlock() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST ifBlock_AST = null;
		
		try {      // for error handling
			match(IF_DIRECTIVE);
			match(LPAREN);
			condition();
			astFactory.addASTChild(currentAST, returnAST);
			match(RPAREN);
			template();
			astFactory.addASTChild(currentAST, returnAST);
			ifBlock_AST = (AST)currentAST.root;
			ifBlock_AST = astFactory.make( (new ASTArray(2)).add(astFactory.create(IF_BLOCK,"IF_BLOCK")).add(ifBlock_AST));
			currentAST.root = ifBlock_AST;
			if ( (null != ifBlock_AST) && (null != ifBlock_AST.getFirstChild()) )
				currentAST.child = ifBlock_AST.getFirstChild();
			else
				currentAST.child = ifBlock_AST;
			currentAST.advanceChildToEnd();
			ifBlock_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_1_);
		}
		returnAST = ifBlock_AST;
}

	/// <summary>
	/// Same shape as ifBlock, but starts from ELSEIF_DIRECTIVE and wraps the result as
	/// ELSE_IF_BLOCK(CONDITION(...), TEMPLATE(...)).
	/// </summary>
	public void elseIfBlock() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST elseIfBlock_AST = null;
		
		try {      // for error handling
			match(ELSEIF_DIRECTIVE);
			match(LPAREN);
			condition();
			astFactory.addASTChild(currentAST, returnAST);
			match(RPAREN);
			template();
			astFactory.addASTChild(currentAST, returnAST);
			elseIfBlock_AST = (AST)currentAST.root;
			elseIfBlock_AST = astFactory.make( (new ASTArray(2)).add(astFactory.create(ELSE_IF_BLOCK,"ELSE_IF_BLOCK")).add(elseIfBlock_AST));
			currentAST.root = elseIfBlock_AST;
			if ( (null != elseIfBlock_AST) && (null != elseIfBlock_AST.getFirstChild()) )
				currentAST.child = elseIfBlock_AST.getFirstChild();
			else
				currentAST.child = elseIfBlock_AST;
			currentAST.advanceChildToEnd();
			elseIfBlock_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_1_);
		}
		returnAST = elseIfBlock_AST;
}

	/// <summary>
	/// ELSE_DIRECTIVE takes no condition, and its token is not kept; the body alone is wrapped as
	/// ELSE_BLOCK(TEMPLATE(...)). tokenSet_7_ is used only by this rule's recovery.
	/// </summary>
	public void elseBlock() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST elseBlock_AST = null;
		
		try {      // for error handling
			match(ELSE_DIRECTIVE);
			template();
			astFactory.addASTChild(currentAST, returnAST);
			elseBlock_AST = (AST)currentAST.root;
			elseBlock_AST = astFactory.make( (new ASTArray(2)).add(astFactory.create(ELSE_BLOCK,"ELSE_BLOCK")).add(elseBlock_AST));
			currentAST.root = elseBlock_AST;
			if ( (null != elseBlock_AST) && (null != elseBlock_AST.getFirstChild()) )
				currentAST.child = elseBlock_AST.getFirstChild();
			else
				currentAST.child = elseBlock_AST;
			currentAST.advanceChildToEnd();
			elseBlock_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_7_);
		}
		returnAST = elseBlock_AST;
}

	/// <summary>
	/// Unlike the other if parts, the closing END_DIRECTIVE is kept as a leaf, and it ends up as
	/// the last child of IFDIRECTIVE.
	/// </summary>
	public void endIfBlock() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST endIfBlock_AST = null;
		
		try {      // for error handling
			AST tmp41_AST = null;
			tmp41_AST = astFactory.create(LT(1));
			astFactory.addASTChild(currentAST, tmp41_AST);
			match(END_DIRECTIVE);
			endIfBlock_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_2_);
		}
		returnAST = endIfBlock_AST;
}

	/// <summary>
	/// Wraps the boolean test under CONDITION, so each if and elseif block holds its test as one
	/// CONDITION child ahead of its TEMPLATE.
	/// </summary>
	public void condition() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST condition_AST = null;
		
		try {      // for error handling
			relationalExpression();
			astFactory.addASTChild(currentAST, returnAST);
			condition_AST = (AST)currentAST.root;
			condition_AST = astFactory.make( (new ASTArray(2)).add(astFactory.create(CONDITION,"CONDITION")).add(condition_AST));
			currentAST.root = condition_AST;
			if ( (null != condition_AST) && (null != condition_AST.getFirstChild()) )
				currentAST.child = condition_AST.getFirstChild();
			else
				currentAST.child = condition_AST;
			currentAST.advanceChildToEnd();
			condition_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_8_);
		}
		returnAST = condition_AST;
}

	/// <summary>
	/// Adds no node: it passes relationalORExpression's tree through and uses the same recovery
	/// set, tokenSet_8_.
	/// </summary>
	public void relationalExpression() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST relationalExpression_AST = null;
		
		try {      // for error handling
			relationalORExpression();
			astFactory.addASTChild(currentAST, returnAST);
			relationalExpression_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_8_);
		}
		returnAST = relationalExpression_AST;
}

	/// <summary>
	/// OR is the loosest operator. Each OR becomes root over the left side and the next
	/// AND-expression, so a OR b OR c gives OR(OR(a, b), c).
	/// </summary>
	public void relationalORExpression() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST relationalORExpression_AST = null;
		
		try {      // for error handling
			relationalANDExpression();
			astFactory.addASTChild(currentAST, returnAST);
			{ // ( ... )*
			for (;;)
			{
				if ((LA(1)==OR))
				{
					AST tmp43_AST = null;
					tmp43_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp43_AST);
					match(OR);
					relationalANDExpression();
					astFactory.addASTChild(currentAST, returnAST);
				}
				else
				{
					goto _loop57;
				}
				
			}
			_loop57:;
			} // ( ... )*
			relationalORExpression_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_8_);
		}
		returnAST = relationalORExpression_AST;
}

	/// <summary>
	/// AND-expressions are the operands of OR, so AND binds tighter: a OR b AND c gives OR(a,
	/// AND(b, c)).
	/// </summary>
	public void relationalANDExpression() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST relationalANDExpression_AST = null;
		
		try {      // for error handling
			relationalNOTExpression();
			astFactory.addASTChild(currentAST, returnAST);
			{ // ( ... )*
			for (;;)
			{
				if ((LA(1)==AND))
				{
					AST tmp44_AST = null;
					tmp44_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp44_AST);
					match(AND);
					relationalNOTExpression();
					astFactory.addASTChild(currentAST, returnAST);
				}
				else
				{
					goto _loop59;
				}
				
			}
			_loop59:;
			} // ( ... )*
			relationalANDExpression_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_9_);
		}
		returnAST = relationalANDExpression_AST;
}

	public void relationalNOTExpression() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST relationalNOTExpression_AST = null;
		
		try {      // for error handling
			// A leading NOT becomes the root, and control falls through to the REFERENCE case to
			// parse its single operand. NOT cannot repeat, because primaryRelationalExpression and
			// the rules it calls have no NOT alternative.
			switch ( LA(1) )
			{
			case NOT:
			{
				AST tmp45_AST = null;
				tmp45_AST = astFactory.create(LT(1));
				astFactory.makeASTRoot(currentAST, tmp45_AST);
				match(NOT);
				goto case REFERENCE;
			}
			case REFERENCE:
			case INT:
			case BOOLEAN:
			case FLOAT:
			case STRING:
			{
				primaryRelationalExpression();
				astFactory.addASTChild(currentAST, returnAST);
				relationalNOTExpression_AST = (AST)currentAST.root;
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_10_);
		}
		returnAST = relationalNOTExpression_AST;
}

	/// <summary>
	/// Parses an expression, optionally followed by one comparison operator and a second
	/// expression, with the operator as root: reference a, PLUS, INT 1, GT, reference b gives
	/// GT(PLUS(a, 1), b). Comparisons do not chain, because this rule returns after the right-hand
	/// expression.
	/// </summary>
	public void primaryRelationalExpression() //throws RecognitionException, TokenStreamException
{
		
		returnAST = null;
		ASTPair currentAST = new ASTPair();
		AST primaryRelationalExpression_AST = null;
		
		try {      // for error handling
			expression();
			astFactory.addASTChild(currentAST, returnAST);
			{
			switch ( LA(1) )
			{
			case EQUALS:
			case LET:
			case GT:
			case LTE:
			case GTE:
			case NE:
			{
				{
				switch ( LA(1) )
				{
				case EQUALS:
				{
					AST tmp46_AST = null;
					tmp46_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp46_AST);
					match(EQUALS);
					break;
				}
				case GTE:
				{
					AST tmp47_AST = null;
					tmp47_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp47_AST);
					match(GTE);
					break;
				}
				case LET:
				{
					AST tmp48_AST = null;
					tmp48_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp48_AST);
					match(LET);
					break;
				}
				case LTE:
				{
					AST tmp49_AST = null;
					tmp49_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp49_AST);
					match(LTE);
					break;
				}
				case GT:
				{
					AST tmp50_AST = null;
					tmp50_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp50_AST);
					match(GT);
					break;
				}
				case NE:
				{
					AST tmp51_AST = null;
					tmp51_AST = astFactory.create(LT(1));
					astFactory.makeASTRoot(currentAST, tmp51_AST);
					match(NE);
					break;
				}
				default:
				{
					throw new NoViableAltException(LT(1), getFilename());
				}
				 }
				}
				expression();
				astFactory.addASTChild(currentAST, returnAST);
				break;
			}
			// RPAREN, OR or AND means no comparison follows, so a bare expression such as a single
			// BOOLEAN or reference can serve as a condition.
			case RPAREN:
			case OR:
			case AND:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(LT(1), getFilename());
			}
			 }
			}
			primaryRelationalExpression_AST = (AST)currentAST.root;
		}
		catch (RecognitionException ex) {
			reportError(ex);
			consume();
			consumeUntil(tokenSet_10_);
		}
		returnAST = primaryRelationalExpression_AST;
}
	
	
	/// <summary>
	/// Creates a default ASTFactory only when none is set, so a factory assigned earlier is kept,
	/// and then configures it.
	/// </summary>
	private void initializeFactory()
	{
		if (astFactory == null)
		{
			astFactory = new ASTFactory();
		}
		initializeASTFactory( astFactory );
	}
	static public void initializeASTFactory( ASTFactory factory )
	{
		// 53 is the highest code, CONDITION, so the factory covers every token and synthesized
		// node type.
		factory.setMaxNodeType(53);
	}
	/// <summary>
	/// Indexed by token type, so the entries must follow the order of the constants above;
	/// positions 0 and 2 have no token and hold placeholders.
	/// </summary>
	public static readonly string[] tokenNames_ = new string[] {
		@"""<0>""",
		@"""EOF""",
		@"""<2>""",
		@"""NULL_TREE_LOOKAHEAD""",
		@"""SINGLELINE_COMMENT""",
		@"""REFERENCE""",
		@"""END_FORMAL_REFERENCE""",
		@"""INDEXER""",
		@"""PROPERTY""",
		@"""METHOD""",
		@"""ESCAPEDDIRECTIVE""",
		@"""ESCAPEDREFERENCE""",
		@"""DOUBLEESCAPE""",
		@"""WS""",
		@"""PCDATA""",
		@"""LPAREN""",
		@"""RPAREN""",
		@"""EQUALS""",
		@"""LET""",
		@"""GT""",
		@"""LTE""",
		@"""GTE""",
		@"""NE""",
		@"""OR""",
		@"""AND""",
		@"""NOT""",
		@"""IN""",
		@"""SET_DIRECTIVE""",
		@"""IF_DIRECTIVE""",
		@"""ELSEIF_DIRECTIVE""",
		@"""ELSE_DIRECTIVE""",
		@"""END_DIRECTIVE""",
		@"""FOREACH_DIRECTIVE""",
		@"""INT""",
		@"""BOOLEAN""",
		@"""FLOAT""",
		@"""STRING""",
		@"""PLUS""",
		@"""STAR""",
		@"""MINUS""",
		@"""DIV""",
		@"""MOD""",
		@"""ESCAPE""",
		@"""ESCqs""",
		@"""IDENTIFIER""",
		@"""IDENTIFIERCHAR""",
		@"""ALPHACHAR""",
		@"""TEMPLATE""",
		@"""IFDIRECTIVE""",
		@"""IF_THEN_BLOCK""",
		@"""IF_BLOCK""",
		@"""ELSE_IF_BLOCK""",
		@"""ELSE_BLOCK""",
		@"""CONDITION"""
	};
	
	/// <summary>
	/// Each mk_tokenSet_N_ returns the words of one BitSet, in which set bit t means token type t
	/// belongs to the set. Every code is at most 53 and fits in data[0], so data[1] stays zero.
	/// </summary>
	private static long[] mk_tokenSet_0_()
	{
		long[] data = new long[2];
		data[0]=4697636896L;
		return data;
	}
	/// <summary>
	/// tokenSet_0_ is the loop test in template(); the other sets are the resynchronization sets
	/// that the rules' error handlers pass to consumeUntil. A grammar change not reflected in these
	/// bits leaves the loop test or the recovery out of step with the rules.
	/// </summary>
	public static readonly BitSet tokenSet_0_ = new BitSet(mk_tokenSet_0_());
	private static long[] mk_tokenSet_1_()
	{
		long[] data = new long[2];
		data[0]=3758096384L;
		return data;
	}
	public static readonly BitSet tokenSet_1_ = new BitSet(mk_tokenSet_1_());
	private static long[] mk_tokenSet_2_()
	{
		long[] data = new long[2];
		data[0]=8455733280L;
		return data;
	}
	public static readonly BitSet tokenSet_2_ = new BitSet(mk_tokenSet_2_());
	private static long[] mk_tokenSet_3_()
	{
		long[] data = new long[2];
		data[0]=4269096779808L;
		return data;
	}
	public static readonly BitSet tokenSet_3_ = new BitSet(mk_tokenSet_3_());
	private static long[] mk_tokenSet_4_()
	{
		long[] data = new long[2];
		data[0]=4269096780128L;
		return data;
	}
	public static readonly BitSet tokenSet_4_ = new BitSet(mk_tokenSet_4_());
	private static long[] mk_tokenSet_5_()
	{
		long[] data = new long[2];
		data[0]=33488896L;
		return data;
	}
	public static readonly BitSet tokenSet_5_ = new BitSet(mk_tokenSet_5_());
	private static long[] mk_tokenSet_6_()
	{
		long[] data = new long[2];
		data[0]=4260641046528L;
		return data;
	}
	public static readonly BitSet tokenSet_6_ = new BitSet(mk_tokenSet_6_());
	private static long[] mk_tokenSet_7_()
	{
		long[] data = new long[2];
		data[0]=2147483648L;
		return data;
	}
	public static readonly BitSet tokenSet_7_ = new BitSet(mk_tokenSet_7_());
	private static long[] mk_tokenSet_8_()
	{
		long[] data = new long[2];
		data[0]=65536L;
		return data;
	}
	public static readonly BitSet tokenSet_8_ = new BitSet(mk_tokenSet_8_());
	private static long[] mk_tokenSet_9_()
	{
		long[] data = new long[2];
		data[0]=8454144L;
		return data;
	}
	public static readonly BitSet tokenSet_9_ = new BitSet(mk_tokenSet_9_());
	private static long[] mk_tokenSet_10_()
	{
		long[] data = new long[2];
		data[0]=25231360L;
		return data;
	}
	public static readonly BitSet tokenSet_10_ = new BitSet(mk_tokenSet_10_());
}
}
