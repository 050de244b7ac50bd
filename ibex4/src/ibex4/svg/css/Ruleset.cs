/*
 * Object model for a parsed CSS stylesheet. A CssStyleSheet holds statements, each either a
 * CssAtRule or a CssRuleSet. An at-rule has an ident, a value and an optional block. A rule set
 * holds selectors and declarations, and each declaration pairs a property name with a
 * CssValueList. Lists are untyped GenericLists with no setters, so builders add to them in place
 * through the getters.
 */
using ibex4.collections;

namespace ibex4.svg.css
{
	#region CssObject and others...
	public abstract class CssObject
	{
		protected CssObject() 
		{}
	}
	/// <summary>
	/// Plain holder for one string value; CssSelector reuses it unchanged.
	/// </summary>
	internal class CssString : CssObject
	{
		public CssString() {}

		private string value;
		public virtual void setValue(string val)
		{
			value = val;
		}
		public virtual string getValue()
		{
			return value;
		}
    }
	internal class CssStyleSheet: CssObject
	{
		public CssStyleSheet() {}
		
		private GenericList statements = new GenericList();
		public GenericList getStatements()
		{
			return statements;
		}
	}

	public abstract class CssStatement:CssObject, ICssValue
	{
		protected CssStatement()
		{}
	}

	internal class CssAtRule:CssStatement
	{
		/// <summary>
		/// Identifier text of the "media" at-rule, for comparison with getIdent.
		/// </summary>
		internal const string MediaIdent = "media";
		public CssAtRule() {}

		private string ident;
		public string getIdent()
		{
			return ident;
		}
		public void setIdent(string val)
		{
			ident = val;
		}
		
		private string value;
		public string getValue()
		{
			return value;
		}
		public void setValue(string val)
		{
			value = val;
		}

		private CssBlock block;
		public CssBlock getBlock()
		{
			// Creates an empty block on first access, so getBlock never returns null; calling it
			// also gives a block to an at-rule that had none, and after setBlock(null) it creates
			// a fresh one.
			if (block == null)
				block = new CssBlock();
			return block;
		}
		public void setBlock(CssBlock val)
		{
			block = val;
		}
	}

	internal class CssBlock:CssObject, ICssValue
	{
		public CssBlock() {}

		private GenericList values = new GenericList();
		public GenericList getValues()
		{
			return values;
		}
    }

	internal class CssRuleSet:CssStatement
	{
		public CssRuleSet() {}

		/// <summary>
		/// The list reference is fixed for the rule set's lifetime; callers add selectors and
		/// declarations through the getters.
		/// </summary>
		private readonly GenericList selectors = new GenericList();
		public GenericList getSelectors()
		{
			return selectors;
		}

		private readonly GenericList declarations = new GenericList();
		public GenericList getDeclarations()
		{
			return declarations;
		}
	}

	internal class CssSelector:CssString
	{
		public CssSelector() {}
    }


	internal class CssDeclaration: CssObject , ICssValue
	{
		public CssDeclaration() {}

		private string property;
		public string getProperty()
		{
			return property;
		}
		public void setProperty(string val)
		{
			property = val;
		}
		
		private CssValueList value;
		/// <summary>
		/// Null until setValue is called, unlike the list fields, which start as empty lists.
		/// </summary>
		public CssValueList getValue()
		{
			return value;
		}
		public void setValue(CssValueList val)
		{
			value = val;
		}
	}

	internal class CssValueList : CssObject 
	{
		public CssValueList() {}

		private GenericList values = new GenericList();
		public GenericList getValues()
		{
			return values;
		}
    }
	#endregion
}
