// Stand-in for the ANTLR 2 C# runtime (namespaces antlr, antlr.collections,
// antlr.collections.impl), written from what the template engine's generated parser and tree
// walker call: token streams with lookahead, an LL(k) parser and a tree parser, child-sibling
// trees and their factory, token sets and the recognition exceptions. A recognition error is
// reported on the console's error stream and the generated rules recover as they are written.
using System;
using System.Collections;
using antlr.collections;
using antlr.collections.impl;

namespace antlr.collections
{
	/// <summary>
	/// A tree node: its first child and its next sibling.
	/// </summary>
	public interface AST
	{
		int Type { get; set; }
		string getText();
		AST getFirstChild();
		AST getNextSibling();
		void setFirstChild(AST child);
		void setNextSibling(AST sibling);
		void addChild(AST child);
	}
}

namespace antlr.collections.impl
{
	/// <summary>
	/// A set of token types: bit n of the words stands for type n.
	/// </summary>
	public class BitSet
	{
		private readonly long[] bits;

		public BitSet(long[] bits)
		{
			this.bits = bits;
		}

		public bool member(int bit)
		{
			int word = bit >> 6;
			return word < bits.Length && (bits[word] & (1L << (bit & 63))) != 0;
		}
	}

	public class ASTArray
	{
		public int size = 0;
		public AST[] array;

		public ASTArray(int capacity)
		{
			array = new AST[capacity];
		}

		public ASTArray add(AST node)
		{
			array[size++] = node;
			return this;
		}
	}
}

namespace antlr
{
	public class Token
	{
		public const int EOF_TYPE = 1;
		private int type;
		private string text;
		private int line;
		private int column;

		public Token(int type, string text, int line, int column)
		{
			this.type = type;
			this.text = text;
			this.line = line;
			this.column = column;
		}

		public int Type
		{
			get { return type; }
			set { type = value; }
		}

		public string getText() { return text; }
		public int getLine() { return line; }
		public int getColumn() { return column; }
	}

	public interface TokenStream
	{
		Token nextToken();
	}

	/// <summary>
	/// The tokens of a stream, with lookahead.
	/// </summary>
	public class TokenBuffer
	{
		private readonly TokenStream input;
		private readonly ArrayList queue = new ArrayList();

		public TokenBuffer(TokenStream input)
		{
			this.input = input;
		}

		public Token LT(int i)
		{
			while (queue.Count < i)
				queue.Add(input.nextToken());
			return (Token)queue[i - 1];
		}

		public int LA(int i)
		{
			return LT(i).Type;
		}

		public void consume()
		{
			LT(1);
			queue.RemoveAt(0);
		}
	}

	public class ParserSharedInputState
	{
		public TokenBuffer input;
		public string filename;
		public int guessing = 0;

		public ParserSharedInputState(TokenBuffer input)
		{
			this.input = input;
		}
	}

	public class ANTLRException : Exception
	{
		public ANTLRException(string message) : base(message) { }
	}

	public class TokenStreamException : ANTLRException
	{
		public TokenStreamException(string message) : base(message) { }
	}

	public class TokenStreamIOException : TokenStreamException
	{
		public TokenStreamIOException(string message) : base(message) { }
	}

	public class RecognitionException : ANTLRException
	{
		public string fileName;
		public int line;
		public int column;

		public RecognitionException(string message, string fileName, int line, int column) : base(message)
		{
			this.fileName = fileName;
			this.line = line;
			this.column = column;
		}

		public override string ToString()
		{
			return (fileName ?? "template") + (line > 0 ? ":" + line + ":" + column : "") + ": " + Message;
		}
	}

	public class NoViableAltException : RecognitionException
	{
		public NoViableAltException(Token token, string fileName)
			: base("unexpected token: " + token.getText(), fileName, token.getLine(), token.getColumn()) { }

		public NoViableAltException(AST node)
			: base("unexpected tree node: " + (node == null ? "end of subtree" : node.getText()), null, 0, 0) { }
	}

	public class MismatchedTokenException : RecognitionException
	{
		public MismatchedTokenException(string[] tokenNames, Token token, int expecting, string fileName)
			: base("expecting " + tokenNames[expecting] + ", found '" + token.getText() + "'", fileName, token.getLine(), token.getColumn()) { }

		public MismatchedTokenException(string[] tokenNames, AST node, int expecting)
			: base("expecting " + tokenNames[expecting] + ", found " + (node == null ? "end of subtree" : "'" + node.getText() + "'"), null, 0, 0) { }
	}

	public class SemanticException : RecognitionException
	{
		public SemanticException(string message) : base(message, null, 0, 0) { }
	}

	public abstract class BaseAST : AST
	{
		protected AST down;
		protected AST right;

		public abstract int Type { get; set; }
		public abstract string getText();

		public AST getFirstChild() { return down; }
		public AST getNextSibling() { return right; }
		public void setFirstChild(AST child) { down = child; }
		public void setNextSibling(AST sibling) { right = sibling; }

		/// <summary>
		/// Appends a child after the node's last child.
		/// </summary>
		public void addChild(AST child)
		{
			if (child == null)
				return;
			if (down == null)
			{
				down = child;
				return;
			}
			AST last = down;
			while (last.getNextSibling() != null)
				last = last.getNextSibling();
			last.setNextSibling(child);
		}

		public override string ToString()
		{
			return getText();
		}
	}

	public class CommonAST : BaseAST
	{
		private int type;
		private string text;

		public CommonAST() { }

		public CommonAST(int type, string text)
		{
			this.type = type;
			this.text = text;
		}

		public override int Type
		{
			get { return type; }
			set { type = value; }
		}

		public override string getText() { return text; }
	}

	/// <summary>
	/// The root and the last child of the tree that a rule is building.
	/// </summary>
	public class ASTPair
	{
		public AST root;
		public AST child;

		public void advanceChildToEnd()
		{
			if (child == null)
				return;
			while (child.getNextSibling() != null)
				child = child.getNextSibling();
		}
	}

	public class ASTFactory
	{
		private int maxNodeType;

		public void setMaxNodeType(int type)
		{
			maxNodeType = type;
		}

		public AST create(Token token)
		{
			return token == null ? null : new CommonAST(token.Type, token.getText());
		}

		public AST create(int type, string text)
		{
			return new CommonAST(type, text);
		}

		/// <summary>
		/// Adds the child after the last child of the tree being built, or makes it the root.
		/// </summary>
		public void addASTChild(ASTPair currentAST, AST child)
		{
			if (child == null)
				return;
			if (currentAST.root == null)
				currentAST.root = child;
			else if (currentAST.child == null)
				currentAST.root.setFirstChild(child);
			else
				currentAST.child.setNextSibling(child);
			currentAST.child = child;
			currentAST.advanceChildToEnd();
		}

		/// <summary>
		/// Makes the node the new root, with the tree built so far as its children.
		/// </summary>
		public void makeASTRoot(ASTPair currentAST, AST root)
		{
			if (root == null)
				return;
			root.addChild(currentAST.root);
			currentAST.child = currentAST.root;
			currentAST.advanceChildToEnd();
			currentAST.root = root;
		}

		/// <summary>
		/// A tree whose root is the first node and whose children are the others, in order.
		/// </summary>
		public AST make(ASTArray nodes)
		{
			AST root = nodes.array[0];
			AST tail = null;
			if (root != null)
				root.setFirstChild(null);
			for (int i = 1; i < nodes.size; i++)
			{
				AST node = nodes.array[i];
				if (node == null)
					continue;
				if (root == null)
					root = tail = node;
				else if (tail == null)
				{
					root.setFirstChild(node);
					tail = node;
				}
				else
				{
					tail.setNextSibling(node);
					tail = node;
				}
				while (tail.getNextSibling() != null)
					tail = tail.getNextSibling();
			}
			return root;
		}
	}

	public abstract class LLkParser
	{
		protected ParserSharedInputState inputState;
		protected string[] tokenNames;
		protected AST returnAST;
		protected ASTFactory astFactory;

		protected LLkParser(ParserSharedInputState state, int k)
		{
			inputState = state;
		}

		protected LLkParser(TokenBuffer tokenBuf, int k) : this(new ParserSharedInputState(tokenBuf), k) { }

		protected LLkParser(TokenStream lexer, int k) : this(new TokenBuffer(lexer), k) { }

		public int LA(int i) { return inputState.input.LA(i); }
		public Token LT(int i) { return inputState.input.LT(i); }
		public void consume() { inputState.input.consume(); }
		public string getFilename() { return inputState.filename; }
		public AST getAST() { return returnAST; }

		public void match(int type)
		{
			if (LA(1) != type)
				throw new MismatchedTokenException(tokenNames, LT(1), type, getFilename());
			consume();
		}

		/// <summary>
		/// Skips tokens up to one of the set, or the end.
		/// </summary>
		public void consumeUntil(BitSet set)
		{
			while (LA(1) != Token.EOF_TYPE && !set.member(LA(1)))
				consume();
		}

		public virtual void reportError(RecognitionException ex)
		{
			Console.Error.WriteLine(ex.ToString());
		}
	}

	public class TreeParser
	{
		private class NullTree : CommonAST
		{
			public NullTree() : base(3, "<ASTNULL>") { }
		}

		/// <summary>
		/// Stands for "no node" where a walker looks ahead past the last child.
		/// </summary>
		public static readonly AST ASTNULL = new NullTree();
		protected AST retTree_;
		protected string[] tokenNames;

		protected void match(AST t, int type)
		{
			if (t == null || t == ASTNULL || t.Type != type)
				throw new MismatchedTokenException(tokenNames, t == ASTNULL ? null : t, type);
		}

		public virtual void reportError(RecognitionException ex)
		{
			Console.Error.WriteLine(ex.ToString());
		}
	}
}
