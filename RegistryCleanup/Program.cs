/*
 * Deletes the HKLM subkey tree named by the sole argument; otherwise prints a message and waits.
 */
using System;
namespace RegistryCleanup
{
	class Program
	{
		static void Main(string[] args)
		{
			if (args.Length==1)
			try
			{
				// False means a missing subkey raises no error; other exceptions are swallowed.
				Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(args[0],false);
			}
			catch
			{
			}
			else
			{
				Console.Write("This tool must be called with command line parameters");
				Console.ReadLine();
			}
		}
	}
}
