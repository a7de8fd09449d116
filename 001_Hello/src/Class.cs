using System;

namespace Hello
{
    class Class
    {
        [STAThread]
        static void Main(string[] args)
        {
            Console.WriteLine("Hello World!");
            Console.WriteLine("Jak Ci na imię?");
            Console.Write("Napisz tutaj swoje imię: ");
            string name = Console.ReadLine();

            bool isGirl = false;
            // Only the last letter decides: "Anna" or "ANNA" gives true and "Jan" gives false,
            // while the empty check keeps the last-index lookup off a null or empty name.
            if (!string.IsNullOrEmpty(name) && name.ToLower()[name.Length - 1] == 'a') isGirl = true;
            Console.WriteLine("Niech zgadnę, jesteś {0}!", isGirl ? "dziewczyną" : "chłopakiem");
            // Waits for Enter before exiting.
            Console.ReadLine();
        }
    }
}
