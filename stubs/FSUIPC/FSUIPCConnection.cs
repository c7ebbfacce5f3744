// Stand-in for the FSUIPC client library, with just the members the program calls. Behind it the
// flight simulator (a host program) is a plain text file of offset=value lines: the offset in hex
// as the program writes it (0x0366), the raw integer the simulator holds there. The environment
// variable FSUIPC_SIMULATOR names the file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace FSUIPC
{
	public static class FSUIPCConnection
	{
		// Every offset created, each as the way to set its Value from the values read.
		internal static readonly List<Action<Dictionary<int, long>>> offsets = new List<Action<Dictionary<int, long>>>();

		private static string SimulatorFile
		{
			get { return Environment.GetEnvironmentVariable("FSUIPC_SIMULATOR"); }
		}

		/// <summary>
		/// Throws when no simulator is running: no file, or none named.
		/// </summary>
		public static void Open()
		{
			if (SimulatorFile == null || !File.Exists(SimulatorFile))
			{
				throw new InvalidOperationException("No flight simulator is running.");
			}
		}

		public static void Close()
		{
		}

		/// <summary>
		/// Reads the simulator file afresh and sets the Value of every offset; an offset the file
		/// doesn't name reads 0. Throws when the file can't be read.
		/// </summary>
		public static void Process()
		{
			Dictionary<int, long> values = new Dictionary<int, long>();
			foreach (string line in File.ReadAllLines(SimulatorFile))
			{
				string[] fields = line.Split('=');
				if (fields.Length == 2)
				{
					values[Convert.ToInt32(fields[0].Trim(), 16)] = long.Parse(fields[1].Trim(), CultureInfo.InvariantCulture);
				}
			}
			offsets.ForEach(setValue => setValue(values));
		}
	}

	public class Offset<T>
	{
		public T Value { get; set; }

		public Offset(int address)
		{
			FSUIPCConnection.offsets.Add(values =>
			{
				long value;
				values.TryGetValue(address, out value);
				Value = (T)Convert.ChangeType(value, typeof(T));
			});
		}
	}
}
