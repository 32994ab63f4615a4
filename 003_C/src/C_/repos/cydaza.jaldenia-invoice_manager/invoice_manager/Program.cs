/*
 * Holds the application's data in static lists, fills them from text files at startup and drives
 * the top-level menu. That menu dispatches to the submenus for people, items and issued or
 * received invoices. Exit writes the same four files back before ending the process.
 */
using System;
using System.Collections.Generic;

namespace invoice_manager
{
    class Program
    {
        /// <summary>
        /// PersonMenu reads and changes these lists directly instead of receiving them as
        /// parameters.
        /// </summary>
        public static List<Person> people = new List<Person>();
        public static List<Invoice> receivedInvoices = new List<Invoice>();
        public static List<Invoice> issuedInvoices = new List<Invoice>();
        public static List<Item> items = new List<Item>();

        static void Main(string[] args)
        {
            Console.Title = "Invoice Manager";
            Console.WindowHeight = 35;
            Console.WindowWidth = 80;
            Console.ForegroundColor = ConsoleColor.Green;
            Console.BackgroundColor = ConsoleColor.Black;
            Console.WriteLine(DateTime.Today);
            DataLoader dl = new DataLoader();
            

            people.AddRange(dl.loadPeople("people.txt"));
            items.AddRange(dl.loadItems("items.txt"));
            // loadInvoices is given the already-loaded people list, so people must be loaded
            // before the invoices.
            issuedInvoices.AddRange(dl.loadInvoices("issuedInvoices.txt", people));
            receivedInvoices.AddRange(dl.loadInvoices("receivedInvoices.txt", people));

            // Menu never returns normally; the process ends through Exit's call to
            // Environment.Exit.
            Menu();
         
        }


        static void Menu()
        {
            Dictionary<Char, MenuItem> menu = new Dictionary<char, MenuItem>();
            menu.Add('1', new MenuItem { Handler = PersonMenu.menu, desc = "Osoby" });
            menu.Add('2', new MenuItem { Handler = ItemMenu.menu, desc = "Položky na fakturu" });
            menu.Add('3', new MenuItem { Handler = IssuedMenu.menu, desc = "Faktury vydané" });
            menu.Add('4', new MenuItem { Handler = ReceivedMenu.menu, desc = "Faktury přijaté" });
            menu.Add('0', new MenuItem { Handler = Exit, desc = "Konec" });
            
            String vstup;
            while (true)
            {
                foreach (KeyValuePair<Char, MenuItem> kvp in menu)
                {
                    Console.WriteLine("[" + kvp.Key + "] - " + kvp.Value.desc);
                }
                vstup = Console.ReadLine();
                // Only the first character is read, as in PersonMenu.menu.
                if (!String.IsNullOrEmpty(vstup) && menu.ContainsKey(vstup[0]))
                    menu[vstup[0]].Handler();
            }
        }

        /// <summary>
        /// Starts a fresh main-menu loop inside the calling handler rather than going back to the
        /// loop that is already running.
        /// </summary>
        public static void Return()
        {
            Menu();
        }
        public static void Exit()
        {
            // Writes the lists to the same file names that Main read, then terminates with exit
            // code 0.
            DataExporter de = new DataExporter();
            de.savePeople("people.txt", people);
            de.saveItems("items.txt", items);
            de.saveInvoices("issuedInvoices.txt", issuedInvoices);
            de.saveInvoices("receivedInvoices.txt", receivedInvoices);
            Environment.Exit(0);
        }


    }
}
