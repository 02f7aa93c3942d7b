// The start: options, the scene, then one command per line from standard input (end of input = quit).
using System;
using System.IO;
using UnityEngine;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// Unless --seed is given, the seed is the tick count masked to its low 16 bits, so it
			// lies in 0..65535.
			var o = new Options { Save = "save", Seed = Environment.TickCount & 0xffff };
			// Options are read as flag/value pairs, so a final flag with no value is ignored. An
			// unknown flag prints the usage and exits with 2, and a non-numeric --seed makes
			// int.Parse throw.
			for (int i = 0; i + 1 < args.Length; i += 2)
				switch (args[i])
				{
					case "--lang": o.Lang = args[i + 1]; break;
					case "--save": o.Save = args[i + 1]; break;
					case "--seed": o.Seed = int.Parse(args[i + 1]); break;
					case "--server": o.Server = args[i + 1]; break;
					default: Console.Error.WriteLine("options: --lang ja|en|zh|zh-tw|ko|es|... --save DIR --seed N --server URL"); return 2;
				}
			Console.OutputEncoding = System.Text.Encoding.UTF8;
			Host.Log = Console.Out;
			var w = Scene.Build(o);
			string line;
			while ((line = Console.ReadLine()) != null)
				if (!w.Do(line)) return 0;
			// Reached only at end of input, which is handled as if "quit" had been typed.
			w.Do("quit");
			return 0;
		}
	}
}
