// $ANTLR 2.7.3: "ctlWalker.g" -> "ctlTreeWalker.cs"$

namespace PELRITRO.CtlEngine {
  
	// Generate header specific to C# walker output
	using System;
	using AST = antlr.collections.AST;
	using RecognitionException = antlr.RecognitionException;
	using ANTLRException = antlr.ANTLRException;
	using NoViableAltException = antlr.NoViableAltException;
	using TreeParser = antlr.TreeParser;
	using Hashtable = System.Collections.Hashtable;
	using IDictionary = System.Collections.IDictionary;
	using IList = System.Collections.IList;
	using IEnumerable = System.Collections.IEnumerable;
	using System.Linq;
	using BitSet = antlr.collections.impl.BitSet;
	using Queue = System.Collections.Queue;
	using StringBuilder = System.Text.StringBuilder;
	
	
	// Walks a ctl document and writes it to output, filling
	// in references where appropriate.

	public 	class CtlTreeWalker : antlr.TreeParser		
	{
		/// <summary>
		/// Node type numbers compared by match() and the switch statements; tokenNames_ holds the
		/// matching name at the same index.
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
		public const int IFDIRECTIVE = 48;
		public const int IF_THEN_BLOCK = 49;
		public const int IF_BLOCK = 50;
		public const int ELSE_IF_BLOCK = 51;
		public const int ELSE_BLOCK = 52;
		public const int CONDITION = 53;
		
			/// <summary>
			/// Variable table for the walk, assigned by CtlScript.Execute before template runs.
			/// reference() reads names from it, while setdirective and foreachdirective write into
			/// it, so a value stored earlier in the walk is seen by later fragments.
			/// </summary>
			public IDictionary references;
			/// <summary>
			/// Receives each PCDATA fragment and each reference value that is not suppressed; it
			/// must be set before template is called.
			/// </summary>
			public System.IO.TextWriter output;
			/// <summary>
			/// Shared by property() and reference(): cleared at the start of each reference, filled
			/// while its PROPERTY nodes are read, and emptied as the chain is resolved.
			/// </summary>
			private Queue referenceQueue = new Queue();
		public 
		CtlTreeWalker() 
		{
			// Gives the base parser the names of the node types above, indexed by type number.
			tokenNames = tokenNames_;
		}
		
	/// <summary>
	/// Walks a TEMPLATE node: matches it, steps into its children and passes each one to fragment
	/// while its type is in tokenSet_0_. At least one child is required; an empty template throws
	/// NoViableAltException, which the catch reports. Each rule here reports its new position
	/// through retTree_, and the caller reads it right after the call.
	/// </summary>
	public void template(AST _t) //throws RecognitionException
{		
		
		AST template_AST_in = (AST)_t;
		
		
				
		try 
		{      // for error handling
			AST __t5 = _t;
			AST tmp1_AST_in = (AST)_t;
			match(_t,TEMPLATE);
			_t = _t.getFirstChild();
			{ // ( ... )+
				int _cnt7=0;
				for (;;)
				{
					// At the end of the child list a null becomes ASTNULL, so the membership test
					// can still read .Type.
					if (_t == null) _t = ASTNULL;
					if ((tokenSet_0_.member(_t.Type)))
					{
						fragment(_t);
						_t = retTree_;
					}
					else 
					{
						if (_cnt7 >= 1) { break; } else { throw new NoViableAltException(_t);}
					}
					
					_cnt7++;
				}
			} // ( ... )+
			// Goes back to the TEMPLATE node itself, so the next sibling taken is the template's
			// rather than its last child's.
			_t = __t5;
			_t = _t.getNextSibling();
		}
		catch (RecognitionException ex)
		{
			// A recognition error is reported and the walk moves on to the next sibling instead of
			// stopping; retTree_ is still set below.
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
	}
	
	/// <summary>
	/// Handles one child of a template. Text is written unchanged, a reference is resolved and
	/// written, and the three directive kinds go to directive.
	/// </summary>
	public void fragment(AST _t) //throws RecognitionException
{		
		AST fragment_AST_in = (AST)_t;
		AST p = null;
		
		try 
		{      // for error handling
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			case PCDATA:
			{
				p = (AST)_t;
				match(_t,PCDATA);
				_t = _t.getNextSibling();
				                    output.Write (p.getText());
				break;
			}
			case REFERENCE:
			{
				// false means the value is written to output, unlike references inside
				// expressions.
				reference(_t, false);
				_t = retTree_;
				break;
			}
			case SET_DIRECTIVE:
			case FOREACH_DIRECTIVE:
			case IFDIRECTIVE:
			{
				directive(_t);
				_t = retTree_;
				break;
			}
			default:
			{
				// Any other node type is reported by the catch below and skipped.
				throw new NoViableAltException(_t);
			}
			 }
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
	}
	
	/// <summary>
	/// Resolves a REFERENCE node to a value. The node's text is the variable name; its children are
	/// an optional INDEXER, any number of PROPERTY steps, and an optional END_FORMAL_REFERENCE.
	/// Example: a variable user holding an object whose Name is "Ann", followed by one PROPERTY
	/// step Name, reads user, then Name, and returns "Ann", also writing it unless supress is true.
	/// </summary>
	public object  reference(AST _t,
		 bool supress
	) //throws RecognitionException
{
		object o = null;		
		AST reference_AST_in = (AST)_t;
		AST id = null;
		AST index = null;
		AST indexedReference = null;
				Object innerCall;
				System.Type indexedType;
				System.Reflection.PropertyInfo prop;
				ReferenceProperty nextProp;
				System.Type currentType;
				System.Reflection.MethodInfo method;
		
		try 
		{      // for error handling
			AST __t11 = _t;
			id = (_t == ASTNULL) ? null : (AST)_t;
			match(_t,REFERENCE);
			_t = _t.getFirstChild();
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			// An INDEXER can only come first, directly after the variable name.
			case INDEXER:
			{
				index = (AST)_t;
				match(_t,INDEXER);
				_t = _t.getNextSibling();
				break;
			}
			case NULL_TREE_LOOKAHEAD:
			case END_FORMAL_REFERENCE:
			case PROPERTY:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(_t);
			}
			 }
			{ // ( ... )*
				// Each property node only queues a step here; nothing is looked up until the whole
				// chain has been read. Steps left by a reference that failed midway are dropped first.
				referenceQueue.Clear();
				for (;;)
				{
					if (_t == null) _t = ASTNULL;
					if ((_t.Type==PROPERTY))
					{
						property(_t);
						_t = retTree_;
					}
					else
					{
						break;

					}
					
				}
			} // ( ... )*
			// The reference may be closed by an END_FORMAL_REFERENCE; otherwise its children must
			// already be used up.
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			case END_FORMAL_REFERENCE:
			{
				match(_t,END_FORMAL_REFERENCE);
				_t = _t.getNextSibling();
				break;
			}
			case NULL_TREE_LOOKAHEAD:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(_t);
			}
			 }
			// Moves past the whole REFERENCE node before any lookup, so retTree_ points at the
			// next sibling whatever the lookups return.
			_t = __t11;
			_t = _t.getNextSibling();
			
						innerCall = null;
						o = null;
						
						if(index != null){
							// An indexed base value is read through its "Item" indexer with an int
							// parsed from the index text; a name missing from the table gives null.
							innerCall = references[id.getText()];
							if (innerCall != null) {
							indexedType = innerCall.GetType();
						prop = indexedType.GetProperty("Item");
						// int.Parse throws FormatException when the index text is not an integer.
						o = prop.GetValue(innerCall, new object[]{int.Parse(index.getText())});
							}
						}
						else {
							o = references[id.getText()];
						}
						
						innerCall = o;
						// Steps run in source order, each applied to the result of the one before,
						// so a.b.c reads b from a, then c from that. A null value, or a name the
						// type lacks, gives null for the rest of the chain.
						while (referenceQueue.Count > 0) {
						 nextProp = (ReferenceProperty) referenceQueue.Dequeue();
						 // continue rather than break: the remaining steps are still dequeued, so
						 // the queue is empty when the loop ends.
						 if (innerCall == null) continue;
						 currentType = innerCall.GetType();
						 if (nextProp.IsProperty) {
								 prop = currentType.GetProperty(nextProp.Property);
								 if (prop == null) { innerCall = null; continue; }
								 // A step named Item is read through the indexer itself, using the
								 // step's Index, which is 0 when the step has no index.
								 if (nextProp.Property == "Item") {
									 innerCall = prop.GetValue(innerCall, new object[]{nextProp.Index});
								 }
								 else if (nextProp.HasIndex) {
									 //inner call should be a collection (some sort of array/list)
									 if (prop.GetIndexParameters().GetLength(0) == 0) {
										innerCall = prop.GetValue(innerCall, null);
										// A null collection skips the index and leaves null for
										// the remaining steps.
										if (innerCall == null) continue;
										currentType = innerCall.GetType();
										prop = currentType.GetProperty("Item");
									 	innerCall = prop.GetValue(innerCall, new object[]{nextProp.Index});
									 }	
									 else {
										innerCall = prop.GetValue(innerCall, new object[]{nextProp.Index});
									 }	
								 }
								 else {
										innerCall = prop.GetValue(innerCall, null);
								}
						 }
						 else {        
							 // Only a method with no parameters is matched; an unknown name gives
							 // null for the rest of the chain.
							 method = currentType.GetMethod(nextProp.Property, Type.EmptyTypes);
							 innerCall = (method == null) ? null : method.Invoke(innerCall, null);
						 }
					}


					 // The returned value and the written value are the same; supress only decides
					 // whether it is written.
					 if (!supress) output.Write(innerCall);
					 o = innerCall;
					
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
		return o;
	}
	
	/// <summary>
	/// Sends a directive node to its handler by type and passes the handler's retTree_ through.
	/// </summary>
	public void directive(AST _t) //throws RecognitionException
{		
		
		AST directive_AST_in = (AST)_t;
		
				
		try 
		{      // for error handling
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			case SET_DIRECTIVE:
			{
				setdirective(_t);
				_t = retTree_;
				break;
			}
			case IFDIRECTIVE:
			{
				ifdirective(_t);
				_t = retTree_;
				break;
			}
			case FOREACH_DIRECTIVE:
			{
				foreachdirective(_t);
				_t = retTree_;
				break;
			}
			default:
			{
				throw new NoViableAltException(_t);
			}
			 }
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
	}
	
	/// <summary>
	/// Turns one PROPERTY node into a ReferenceProperty and queues it; nothing is looked up here.
	/// The node text is the name, an INDEXER child supplies the index, and a METHOD child marks a
	/// call. Example: a node Items with INDEXER 3 queues a property step Items with HasIndex true
	/// and Index 3.
	/// </summary>
	public void property(AST _t) //throws RecognitionException
{		
		
		AST property_AST_in = (AST)_t;
		AST id = null;
		AST index = null;
		AST meth = null;
		
				
		try 
		{      // for error handling
			AST __t16 = _t;
			id = (_t == ASTNULL) ? null : (AST)_t;
			match(_t,PROPERTY);
			_t = _t.getFirstChild();
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			case INDEXER:
			{
				index = (AST)_t;
				match(_t,INDEXER);
				_t = _t.getNextSibling();
				break;
			}
			case METHOD:
			{
				meth = (AST)_t;
				match(_t,METHOD);
				_t = _t.getNextSibling();
				break;
			}
			case NULL_TREE_LOOKAHEAD:
			{
				break;
			}
			default:
			{
				throw new NoViableAltException(_t);
			}
			 }
			_t = __t16;
			_t = _t.getNextSibling();
			
						ReferenceProperty refProp;
		
						if (index != null) {
								// The index goes in as text, so ReferenceProperty takes its
								// parsing branch.
								refProp = new ReferenceProperty(id.getText(), index.getText());   
								refProp.IsProperty= true;
								}
						else if (meth != null) {
								refProp = new ReferenceProperty(id.getText(), null);   
								refProp.IsMethod = true;
								}
						else {
								refProp = new ReferenceProperty(id.getText(), null);   
								refProp.IsProperty = true;
								}

						referenceQueue.Enqueue(refProp);
			
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
	}
	
	/// <summary>
	/// Evaluates an expression subtree recursively. Each binary operator evaluates its left child,
	/// then its right, and then combines them, so AND and OR do not short-circuit. Literals are
	/// parsed from their text, and a REFERENCE is resolved without being written. o starts at 0, so
	/// a node that fails to match leaves 0 as the result.
	/// </summary>
	public  object  expr(AST _t) //throws RecognitionException
{
		object o;		
		AST expr_AST_in = (AST)_t;
		AST c = null;
		object b = null;
		AST f = null;
				object lhs;
				object rhs;	
		
		o = 0;
		
		try 
		{      // for error handling
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			case STAR:
			{
				AST __t43 = _t;
				AST tmp2_AST_in = (AST)_t;
				match(_t,STAR);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t43;
				_t = _t.getNextSibling();
				// The arithmetic operators keep int arithmetic when both sides are ints and
				// use doubles otherwise; the ordering operators compare as doubles.
				o = (lhs is int && rhs is int) ? (object) ((int) lhs * (int) rhs) : Convert.ToDouble(lhs) * Convert.ToDouble(rhs);
				break;
			}
			case PLUS:
			{
				AST __t45 = _t;
				AST tmp3_AST_in = (AST)_t;
				match(_t,PLUS);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t45;
				_t = _t.getNextSibling();
				// hack to allow for string concatenation
						    string strLhs = lhs as string;
						    string strRhs = rhs as string;
						    // Joins text only when both sides are strings; a string plus an int
						    // still takes the number path, which throws unless the string is a number.
						    if(strLhs != null && strRhs != null){
						        o = strLhs + strRhs;
						    }else{
						        o = (lhs is int && rhs is int) ? (object) ((int) lhs + (int) rhs) : Convert.ToDouble(lhs) + Convert.ToDouble(rhs);
						    }
				break;
			}
			case MINUS:
			{
				AST __t47 = _t;
				AST tmp4_AST_in = (AST)_t;
				match(_t,MINUS);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t47;
				_t = _t.getNextSibling();
				o = (lhs is int && rhs is int) ? (object) ((int) lhs - (int) rhs) : Convert.ToDouble(lhs) - Convert.ToDouble(rhs);
				break;
			}
			case DIV:
			{
				AST __t49 = _t;
				AST tmp5_AST_in = (AST)_t;
				match(_t,DIV);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t49;
				_t = _t.getNextSibling();
				// Two ints divide as ints, so 7 / 2 gives 3 while 7 / 2.0 gives 3.5. An int
				// divisor of 0 throws DivideByZeroException, while the double path gives infinity
				// or NaN.
				o= (lhs is int && rhs is int) ? (object) ((int) lhs / (int) rhs) : Convert.ToDouble(lhs) / Convert.ToDouble(rhs);
				break;
			}
			case MOD:
			{
				AST __t51 = _t;
				AST tmp6_AST_in = (AST)_t;
				match(_t,MOD);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t51;
				_t = _t.getNextSibling();
				// Example: 7 % 3 gives 1, and 7.5 % 2 gives 1.5 as a double.
				o = (lhs is int && rhs is int) ? (object) ((int) lhs % (int) rhs) : Convert.ToDouble(lhs) % Convert.ToDouble(rhs);
				break;
			}
			case EQUALS:
			{
				AST __t53 = _t;
				AST tmp7_AST_in = (AST)_t;
				match(_t,EQUALS);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t53;
				_t = _t.getNextSibling();
				// Uses object.Equals, so a null side is equal only to null; a boxed int and a
				// boxed double never compare equal.
				o = Equals(lhs, rhs);
				break;
			}
			case GT:
			{
				AST __t55 = _t;
				AST tmp8_AST_in = (AST)_t;
				match(_t,GT);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t55;
				_t = _t.getNextSibling();
				o = Convert.ToDouble(lhs) > Convert.ToDouble(rhs);
				break;
			}
			case LET:
			{
				AST __t57 = _t;
				AST tmp9_AST_in = (AST)_t;
				match(_t,LET);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t57;
				_t = _t.getNextSibling();
				// This node computes lhs < rhs, with the same conversions as GT.
				o = Convert.ToDouble(lhs) < Convert.ToDouble(rhs);
				break;
			}
			case GTE:
			{
				AST __t59 = _t;
				AST tmp10_AST_in = (AST)_t;
				match(_t,GTE);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t59;
				_t = _t.getNextSibling();
				o = Convert.ToDouble(lhs) >= Convert.ToDouble(rhs);
				break;
			}
			case LTE:
			{
				AST __t61 = _t;
				AST tmp11_AST_in = (AST)_t;
				match(_t,LTE);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t61;
				_t = _t.getNextSibling();
				o = Convert.ToDouble(lhs) <= Convert.ToDouble(rhs);
				break;
			}
			case NE:
			{
				AST __t63 = _t;
				AST tmp12_AST_in = (AST)_t;
				match(_t,NE);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t63;
				_t = _t.getNextSibling();
				// This is the exact negation of the EQUALS case, so 1 != 1.0 is true.
				o = !Equals(lhs, rhs);
				break;
			}
			case AND:
			{
				AST __t65 = _t;
				AST tmp13_AST_in = (AST)_t;
				match(_t,AND);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t65;
				_t = _t.getNextSibling();
				bool opLeft = false;
						bool opRight = false;
						if (lhs != null) {
							// Bools count as they are, ints (int, long, short) as true when above
							// 0, other non-null values as true, null as false. Example: 3 && "x"
							// gives true.
							if (lhs is bool) {
								opLeft = (bool) lhs;
							}
							else if (lhs is int || lhs is long || lhs is short) {
								if (Convert.ToInt64(lhs) > 0) opLeft = true;
							}
							else {
								opLeft = true;
							}
						}
						if (rhs != null) {
							if (rhs is bool) {
								opRight= (bool) rhs;
							}
							else if (rhs is int || rhs is long || rhs is short) {
								if (Convert.ToInt64(rhs) > 0) opRight = true;
							}
							else {
								opRight = true;
							}
						}
						// Both operands were evaluated above, so a reference on the right is
						// resolved even when the left side is false.
						o = opLeft && opRight;
			
				break;
			}
			case OR:
			{
				AST __t67 = _t;
				AST tmp14_AST_in = (AST)_t;
				match(_t,OR);
				_t = _t.getFirstChild();
				lhs = expr(_t);
				_t = retTree_;
				rhs = expr(_t);
				_t = retTree_;
				_t = __t67;
				_t = _t.getNextSibling();
				{
				bool opLeft = false;
						bool opRight = false;
						if (lhs != null) {
							if (lhs is bool) {
								opLeft = (bool) lhs;
							}
							else if (lhs is int || lhs is long || lhs is short) {
								if (Convert.ToInt64(lhs) > 0) opLeft = true;
							}
							else {
								opLeft = true;
							}
						}
						if (rhs != null) {
							if (rhs is bool) {
								opRight= (bool) rhs;
							}
							else if (rhs is int || rhs is long || rhs is short) {
								if (Convert.ToInt64(rhs) > 0) opRight = true;
							}
							else {
								opRight = true;
							}
						}
						// Uses the same truthiness as AND: 0 || null gives false, and -1 || ""
						// gives true, because a non-null string counts as true.
						o = opLeft || opRight;
				}
				break;
			}
			case NOT:
			{
				AST __t69 = _t;
				AST tmp15_AST_in = (AST)_t;
				match(_t,NOT);
				_t = _t.getFirstChild();
				b = expr(_t);
				_t = retTree_;
				_t = __t69;
				_t = _t.getNextSibling();
				// Uses the same truthiness, so !0 is true and !"text" is false; a double 0.0 is
				// not in the int group, so it counts as true and !0.0 is false.
				bool opSide = false;
							if (b != null) {
								if (b is bool) {
									opSide = (bool) b;
								}
								else if (b is int || b is long || b is short) {
									if (Convert.ToInt64(b) > 0) opSide = true;
								}
								else {
									opSide = true;
								}
							}
							o = !opSide;	
				break;
			}
			case INT:
			{
				c = (AST)_t;
				match(_t,INT);
				_t = _t.getNextSibling();
				// int.Parse throws OverflowException for a literal outside the int range.
				o = int.Parse(c.getText());
				break;
			}
			case BOOLEAN:
			{
				c = (AST)_t;
				match(_t,BOOLEAN);
				_t = _t.getNextSibling();
				// Boolean.Parse accepts true and false in any letter case.
				o = Boolean.Parse(c.getText());
				break;
			}
			case FLOAT:
			{
				c = (AST)_t;
				match(_t,FLOAT);
				_t = _t.getNextSibling();
				// Parsed with the invariant culture, so the decimal separator is always '.'.
				o = double.Parse(c.getText(), System.Globalization.CultureInfo.InvariantCulture);
				break;
			}
			case REFERENCE:
			{
				// true means the reference's value is returned without being written to output.
				o = reference(_t, true);
				_t = retTree_;
				break;
			}
			case STRING:
			{
				f = (AST)_t;
				match(_t,STRING);
				_t = _t.getNextSibling();
				o = f.getText();
				break;
			}
			default:
			{
				throw new NoViableAltException(_t);
			}
			 }
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
		return o;
	}
	
	/// <summary>
	/// Evaluates the expression and stores the result in references under the REFERENCE node's
	/// text. Only the text is used and the node's own chain is not resolved, so an existing entry
	/// is overwritten.
	/// </summary>
	public void setdirective(AST _t) //throws RecognitionException
{		
		
		AST setdirective_AST_in = (AST)_t;
		AST r = null;
				object o;
		
		try 
		{      // for error handling
			AST __t37 = _t;
			AST tmp16_AST_in = (AST)_t;
			match(_t,SET_DIRECTIVE);
			_t = _t.getFirstChild();
			r = _t;
			match(_t,REFERENCE);
			_t = _t.getNextSibling();
			o = expr(_t);
			_t = retTree_;
			_t = __t37;
			_t = _t.getNextSibling();
			// If expr reported a recognition error, it returned its starting 0, and that 0 is
			// stored here.
			references[r.getText()] = o;
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
	}
	
	/// <summary>
	/// Passes the IF_BLOCK, ELSE_IF_BLOCK and ELSE_BLOCK children in order to ifThenBody until one
	/// reports that its body ran. Once opm is true the loop ends, so later branches are neither
	/// tested nor written. Example: if the first condition is false and the second is 2, the first
	/// body is skipped, the second runs, and a following else block is not reached.
	/// </summary>
	public void ifdirective(AST _t) //throws RecognitionException
{		
		
		AST ifdirective_AST_in = (AST)_t;
				bool opm = false;
		
		try 
		{      // for error handling
			AST __t39 = _t;
			AST tmp17_AST_in = (AST)_t;
			match(_t,IFDIRECTIVE);
			_t = _t.getFirstChild();
			{ // ( ... )+
				int _cnt41=0;
				for (;;)
				{
					if (_t == null) _t = ASTNULL;
					if (((_t.Type >= IF_BLOCK && _t.Type <= ELSE_BLOCK)) && opm == false)
					{
						opm = ifThenBody(_t);
						_t = retTree_;
					}
					else 
					{
						if (_cnt41 >= 1) { break; } else { throw new NoViableAltException(_t);}
					}
					
					_cnt41++;
				}
			} // ( ... )+
			// Jumps from wherever the loop stopped to the directive's next sibling, which skips
			// the untried branches.
			_t = __t39;
			_t = _t.getNextSibling();
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
	}
	
	/// <summary>
	/// Resolves the collection reference without writing it. For each item, it stores the item in
	/// references under the loop variable's name and walks the body TEMPLATE again. When the
	/// collection is not empty, the variable keeps the last item after the loop.
	/// </summary>
	public void foreachdirective(AST _t) //throws RecognitionException
{		
		
		AST foreachdirective_AST_in = (AST)_t;
		AST r = null;
		AST templateTree = null;
				object o;
		
		try 
		{      // for error handling
			AST __t70 = _t;
			AST tmp18_AST_in = (AST)_t;
			match(_t,FOREACH_DIRECTIVE);
			_t = _t.getFirstChild();
			// r is the loop variable node; only its text is used, and it is never resolved.
			r = _t;
			match(_t,REFERENCE);
			_t = _t.getNextSibling();
			o = reference(_t, true);
			_t = retTree_;
			templateTree = _t;
			match(_t,TEMPLATE);
			_t = _t.getNextSibling();
			_t = __t70;
			_t = _t.getNextSibling();
			
					 String refName = r.getText();
					 // Any other collection is copied into a list; a value that is not one throws
					 // InvalidCastException, and a null value makes the loop run zero times.
					 IList oList = o as IList ?? ((IEnumerable) o)?.Cast<object>().ToList();
					 if (oList != null) {
					 	for (int i = 0; i < oList.Count; i++) {
						     references[refName] = oList[i];
							 // The body tree is walked again for each item; an exception in one
							 // pass ends the loop and reaches the caller.
							 template(templateTree);
						 }
					 }
					
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		// Set after the loop because each template call in it overwrote retTree_.
		retTree_ = _t;
	}
	
	/// <summary>
	/// Handles one branch. IF_BLOCK and ELSE_IF_BLOCK hand their condition and body to conditional
	/// and return whether the body ran. ELSE_BLOCK passes its first child straight to template, so
	/// that child must be a TEMPLATE node, and it returns false.
	/// </summary>
	public  bool  ifThenBody(AST _t) //throws RecognitionException
{
		bool opm;		
		AST ifThenBody_AST_in = (AST)_t;
		AST ifblock = null;
		AST elseifblock = null;
		AST elseblock = null;
		opm = false;
		
		try 
		{      // for error handling
			if (_t == null) _t = ASTNULL;
			switch ( _t.Type )
			{
			case IF_BLOCK:
			{
				AST __t45 = _t;
				ifblock = (AST)_t;
				match(_t,IF_BLOCK);
				_t = _t.getFirstChild();
				opm = conditional(_t);
				_t = retTree_;
				_t = __t45;
				_t = _t.getNextSibling();
				break;
			}
			case ELSE_IF_BLOCK:
			{
				AST __t46 = _t;
				elseifblock = (AST)_t;
				match(_t,ELSE_IF_BLOCK);
				_t = _t.getFirstChild();
				opm = conditional(_t);
				_t = retTree_;
				_t = __t46;
				_t = _t.getNextSibling();
				break;
			}
			case ELSE_BLOCK:
			{
				AST __t47 = _t;
				elseblock = (AST)_t;
				match(_t,ELSE_BLOCK);
				_t = _t.getFirstChild();
				template(_t);
				_t = retTree_;
				_t = __t47;
				_t = _t.getNextSibling();
				break;
			}
			default:
			{
				throw new NoViableAltException(_t);
			}
			 }
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
		return opm;
	}
	
	/// <summary>
	/// Expects a CONDITION node followed by a TEMPLATE sibling. A bool is used as is, an int, long
	/// or short counts only when above 0, null is false, and any other value is true. When the
	/// result is true, the body is walked and true is returned; a condition of 0 or null skips the
	/// body.
	/// </summary>
	public  bool  conditional(AST _t) //throws RecognitionException
{
		bool opm;		
		AST conditional_AST_in = (AST)_t;
		AST conditionTree = null;
		AST templateTree = null;
				opm = false;
		
		try 
		{      // for error handling
			conditionTree = (AST)_t;
			match(_t,CONDITION);
			_t = _t.getNextSibling();
			templateTree = (AST)_t;
			match(_t,TEMPLATE);
			_t = _t.getNextSibling();
			
			// condition receives the CONDITION node itself, which it matches and steps into.
			object o = condition(conditionTree);
			if (o != null) {
				if (o is bool) {
					opm = (bool) o;
						if (opm) {
							template(templateTree);
						}
				}
				else if (o is int || o is long || o is short) {
					if (Convert.ToInt64(o) > 0) {
						opm = true;
						template(templateTree);
					}
				}
				else {
					opm = true;
					template(templateTree);
				}
			}
					
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		// Set last because each template call above overwrote retTree_.
		retTree_ = _t;
		return opm;
	}
	
	/// <summary>
	/// Unwraps a CONDITION node and evaluates its single child with expr. It returns null only when
	/// the node itself fails to match, since expr returns 0 on its own errors.
	/// </summary>
	public  object  condition(AST _t) //throws RecognitionException
{
		object o;		
		AST condition_AST_in = (AST)_t;
		
		o = null;
				
		try 
		{      // for error handling
			AST __t49 = _t;
			AST tmp19_AST_in = (AST)_t;
			match(_t,CONDITION);
			_t = _t.getFirstChild();
			o = expr(_t);
			_t = retTree_;
			_t = __t49;
			_t = _t.getNextSibling();
		}
		catch (RecognitionException ex)
		{
			reportError(ex);
			if (_t != null){_t = _t.getNextSibling();}
		}
		retTree_ = _t;
		return o;
	}
	
	
	/// <summary>
	/// Indexed by node type, so entry 5 is REFERENCE, matching the constant above; entries 0 and 2
	/// name no token.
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
	
	private static long[] mk_tokenSet_0_()
{
	long[] data = { 281479405912096L, 0L};
	return data;
}
	/// <summary>
	/// Node types that template accepts as fragments; a type in this set that fragment's switch
	/// does not handle ends in NoViableAltException inside fragment.
	/// </summary>
	public static readonly BitSet tokenSet_0_ = new BitSet(mk_tokenSet_0_());
	
}
}
