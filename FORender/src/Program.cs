/*
 * Sets the ibex4 runtime key, then renders the file named by the first argument to a PDF in the
 * folder named by the second.
 */
using System;
using ibex4;

namespace FORender
{
	class Program
	{
    	public static void Main(string[] args) 
		{
			Console.WriteLine("FORender v0.5");

			string key = "YOUR-IBEX-RUNTIME-KEY";

			ibex4.licensing.Generator.setRuntimeKey(key);
				
			if (args.Length > 1)
			{
				FODocument doc = new FODocument();
				// The output file is always named temp.pdf and is joined to the folder with a
				// backslash.
				doc.generate(args[0], args[1] + @"\temp.pdf");
			}
			else
			{
				Console.Write("No file to render or no path output!");
			}
		}
	}
}
