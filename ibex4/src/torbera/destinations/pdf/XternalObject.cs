/*
 * Base class for PDF external objects. Each instance gets a generated resource name and may carry
 * a name given by the user. Subclasses state whether they use fonts.
 */
using System;
using xslfo.destinations.pdf.writers;
using torbera.interfaces;
using xslfo.images.jpg;
using torbera.exceptions;
using xslfo.logging;
using xslfo.images;
using torbera.destinations.pdf;
using torbera.destinations.pdf.primitives;
using torbera.publishing.image;
using torbera.destinations.pdf.fonts;
using xslfo.renderer;
using xslfo.logical;
using xslfo.interfaces;
using xslfo.utils.helpers;

namespace torbera.destinations.pdf{
	abstract class XternalObject: PDFDictionaryWithStream{
		/// <summary>
		/// Shared by all instances, starting at 100; each construction takes the current value for
		/// its default name and then increases it.
		/// </summary>
		private static long counter = 100L;
		private string usersName;
		private Name publicName;
		protected abstract bool usesFonts();

		public XternalObject(int number): base(number){
			publicName = new Name("im" + Convert.ToString(counter++, ByteHelper.NZFormat));
		}

		public string getUsersName(){
			return usersName;
		}

		public void setUsersName(string n){
			usersName = n;
		}

		/// <summary>
		/// Replaces the name generated from the counter.
		/// </summary>
		public void setpublicName(Name n){
			publicName = n;
		}

		public Name getName(){
			return publicName;
		}
	}
}
