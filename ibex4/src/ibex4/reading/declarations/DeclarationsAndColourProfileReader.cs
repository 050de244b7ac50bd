/*
 * Reads the declarations part of the intermediate format and stops once a Declarations node is
 * reached. It handles declarations and color-profile events. The declarations handler registers
 * its node on the rendering context, and the colour-profile handler looks that node up there, so a
 * profile seen before any declarations is only logged. A profile named cmyk switches the whole
 * document to the CMYK colour space.
 */
using System;


using ibex4.logical;
using ibex4.formattingobjects;
using ibex4.logging;
using ibex4.intermediateformat;
using ibex4.color;
using ibex4.renderer;
using ibex4.collections;

namespace ibex4.reading.declarations {
	
	internal  class DeclarationsAndColourProfileReader : XMLEventReader
	{
		public DeclarationsAndColourProfileReader()
		{
			this._eventMap.Add("declarations",             new DeclarationsEventHandler());
			this._eventMap.Add("color-profile",            new ColorProfileEventHandler());
		}

		protected override IFIterator getIterator(IntermediateFormat iform)
		{
			return iform.getDeclarationsIterator();
		}

		protected override bool finished(ObjectWithAttributes node)
		{
			return node is Declarations;
		}
	}

	internal  class DeclarationsEventHandler : XMLEventHandler
	{         
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			Declarations decls = new Declarations(rc);
			rc.setDeclarations(decls);

			decls.createProperties(evnt.context, evnt.attrs);
			evnt.context.push(decls);
		}
	}
	
	internal  class ColorProfileEventHandler : XMLEventHandler
	{
		public override void OnStart(RenderingContext rc, XMLEvent evnt)
		{
			string name = null;

			// A missing or unsupported name only logs a warning. The profile is still created and
			// pushed, but addColorProfile ignores it when the name is null or empty.
			if(evnt.attrs == null)
			{
				Logger.getLogger().warning("found an fo:color-profile with no color-profile-name attribute");
			}
			else
			{
				name = evnt.attrs.getString("color-profile-name");
				if(name == null || name.Length == 0)
				{
					Logger.getLogger().warning("found an fo:color-profile with no color-profile-name attribute");
				}
				if(!"rgb".Equals(name) && !"cmyk".Equals(name))
				{
					Logger.getLogger().warning("the only color-profile-name values supported are 'rgb' and 'cmyk'");
				}
			}

			FOColorProfile profile = new FOColorProfile(rc);          
			profile.createProperties(evnt.context, evnt.attrs);

			Declarations decls = rc.getDeclarations();
			if(decls == null)
			{
				Logger.getLogger().info("found a fo:color-profile element but parent is not a fo:declarations element");
			}
			else
			{
				decls.addColorProfile(name, profile);
			}


			if("cmyk".Equals(name))
			{
				rc.getDocument().setColorSpaceCMYK();
			}

			evnt.context.push(profile);
		}
	}
}
