// The start: builds the scenes the way the Unity player would load them, loads scene 0 and plays
// the commands of a file named on the command line, else of standard input, one a line.
using System;
using System.IO;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
			Host.Start();
			string line;
			while ((line = input.ReadLine()) != null)
			{
				Host.Execute(line);
			}
		}
	}
}
