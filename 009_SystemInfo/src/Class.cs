/*
 * Gathers operating system, machine, uptime, drive and current-user details into two strings, then
 * prints both to the console. Main builds the system block first, then the user block with every
 * environment variable and several special folder paths, and writes nothing until both are
 * complete.
 */
using System;
using System.Collections;

namespace SystemInfo
{
	class Class
	{
		[STAThread]
		static void Main(string[] args) 
		{
			string systemInfo = "Informacje o systemie:"; 
		
			systemInfo += "\nWersja systemu: " + Environment.OSVersion;
			systemInfo += "\nWersja Microsoft .NET Framework: " + Environment.Version;
			systemInfo += "\nNazwa komputera: " + Environment.MachineName;
			// If the variable is not set, GetEnvironmentVariable returns null and the
			// concatenation appends nothing.
			systemInfo += "\nKatalog Windows: " + Environment.GetEnvironmentVariable("windir");
			systemInfo += "\nKatalog systemowy: " + Environment.SystemDirectory;
			systemInfo += "\nKatalog 'Program Files': " + Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles);

			// These are milliseconds per second, minute, hour and day; dayScale is 86,400,000,
			// which still fits in an int.
			int scale = 1000;
			int minuteScale = 60 * scale;
			int hourScale = 60 * minuteScale;
			int dayScale = 24 * hourScale;

			// Read unsigned, so the count stays positive after 24.9 days (it wraps after 49.7 days).
			long ticks = (uint)Environment.TickCount;
			// Splits the milliseconds by successive division and remainder, e.g. 90,061,000 ms
			// gives 1 day, then 3,661,000 gives 1 h, 61,000 gives 1 min and 1,000 gives 1 s.
			int d = (int)(ticks / dayScale);
			int restTime = (int)(ticks % dayScale);
			int h = restTime / hourScale;
			restTime %= hourScale;
			int m = restTime / minuteScale;
			restTime %= minuteScale;
			int s = restTime / scale;
			
			systemInfo += "\nCzas trwania bieżącej sesji: " + d + " dni, " + h + " h, " + m + " min, " + s + " s (" + ticks + " ms)";

			string[] drives = System.Environment.GetLogicalDrives();
			systemInfo += "\nDyski: ";
			// Each drive root is followed by a space, so the line ends with a trailing space.
			foreach(string drive in drives) systemInfo += drive + " ";

			string userInfo = "Informacje o bieżącym użytkowniku";
			
			userInfo += "\nNazwa użytkownika: " + Environment.UserName;
			string variables = ""; 
			IDictionary environmentVariables = Environment.GetEnvironmentVariables();
			foreach(DictionaryEntry entry in environmentVariables)
				variables += "\t" + entry.Key + " = " + entry.Value + "\n";
			userInfo += "\nZmienne środowiskowe:\n" + variables;
			userInfo += "\nKatalogi specjalne użytkownika:";
			userInfo += "\n\tKatalog domowy użytkownika: " + Environment.GetEnvironmentVariable("USERPROFILE");
			userInfo += "\n\tkatalog 'Moje dokumenty' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
			userInfo += "\n\tkatalog 'Pulpit' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			userInfo += "\n\tkatalog 'Moj komputer' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer);
			userInfo += "\n\tkatalog 'Moje obrazy' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);
			userInfo += "\n\tkatalog menu Start = " + Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu);
			userInfo += "\n\tkatalog 'Programy' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.Programs);
			userInfo += "\n\tkatalog 'Autostart' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.Startup);
			userInfo += "\n\tkatalog 'Wyślij do' = " + Environment.GetFolderPath(System.Environment.SpecialFolder.SendTo);

			Console.WriteLine("SystemInfo\n----------\n");
			Console.WriteLine(systemInfo+"\n");
			Console.WriteLine(userInfo+"\n");
		}
	}
}
