using System;
using xslfo.regex;
using torbera.logging;
using xslfo;
using xslfo.logical;
using xslfo.renderer;

namespace xslfo.properties.shorthand
{
	/// <summary>
	/// This is the base for shorthands that take one to four values (top, right, bottom, left, as
	/// in CSS). Each side is written to both its absolute property and its matching relative
	/// property.
	/// </summary>
	internal abstract class FourPartPropertyExpander : ShortHandPropertyExpander
	{
		/// <summary>
		/// The parameters are ordered top, right, bottom, left, then before, end, after, start.
		/// Each absolute side is paired with the relative side that sits in the same position.
		/// </summary>
		public FourPartPropertyExpander(short nameTop, short nameRight, short nameBottom, short nameLeft, short nameBefore, short nameEnd, short nameAfter, short nameStart, short precisionLevel)
		{
			_idOfTopProperty = nameTop;
			_idOfLeftProperty = nameLeft;
			_idOfBottomProperty = nameBottom;
			_idOfRightProperty = nameRight;
			_idOfBeforeProperty = nameBefore;
			_idOfStartProperty = nameStart;
			_idOfAfterProperty = nameAfter;
			_idOfEndProperty = nameEnd;
			_precisionLevel = precisionLevel;
		}
		
		
		
		/// <summary> This expands the specified shorthand notation into the 4 corresponding longhand strings,
		/// which are then treated exactly as if the author had provided them. Each can individually override
		/// each other and the short-hand versions. 
		/// 
		/// In this processing, we are NEVER concerned about units. We simply output the 'value'.
		/// </summary>
		/// <param name="rc">RenderingContext with the info about layout
		/// </param>
		/// <param name="container">Object with the atts where the realised longhand
		/// properties will be set.
		/// </param>
		/// <param name="s">Input string
		/// </param>
		public override void  createRealProperties(RenderingContext rc, ObjectWithAttributes container, System.String s)
		{
			
			// split the pieces; repeated, leading and trailing spaces add no pieces
			System.String[] args = s.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			
			// 1> 1 argument indicates that all 4 properties should be set to the same value
			if (args.Length <= 1)
			{
				setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, s.Trim(), _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, s.Trim(), _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, s.Trim(), _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, s.Trim(), _precisionLevel);
				return ;
			}
			
			// 2> 2 arguments, first indicates top/bottom, value, second indicates left/right value
			if (args.Length == 2)
			{
				// With two values, "1pt 2pt" gives top and bottom 1pt, and right and left 2pt.
				setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, args[0], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, args[0], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, args[1], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, args[1], _precisionLevel);
				return ;
			}
			
			// 3> 3 arguments, top, right/left, bottom
			if (args.Length == 3)
			{
				// With three values, "1pt 2pt 3pt" gives top 1pt, right and left 2pt, and bottom
				// 3pt.
				setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, args[0], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, args[1], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, args[1], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, args[2], _precisionLevel);
				return ;
			}
			
			// 4> 4 arguments, top, right, bottom, left
			if (args.Length == 4)
			{
				setAttributeIfNotAlreadySet(rc, container, _idOfTopProperty, _idOfBeforeProperty, args[0], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfRightProperty, _idOfEndProperty, args[1], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfBottomProperty, _idOfAfterProperty, args[2], _precisionLevel);
				setAttributeIfNotAlreadySet(rc, container, _idOfLeftProperty, _idOfStartProperty, args[3], _precisionLevel);
				return ;
			}
			
			// 5> otherwise we have a problem -  no recognised count of arguments 
			Logger.getLogger().warning("Could not set compound property from value '" + s + "'");
		}
		
		private short _idOfTopProperty;
		private short _idOfRightProperty;
		private short _idOfBottomProperty;
		private short _idOfLeftProperty;
		
		private short _idOfBeforeProperty;
		private short _idOfEndProperty;
		private short _idOfAfterProperty;
		private short _idOfStartProperty;
		
		private short _precisionLevel;
	}
}
