/*
 * Runs the console submenu for the shared Program.people list. A loop prints numbered choices,
 * reads a line and calls the handler bound to its first character. The handlers create, list,
 * edit, search and delete people. They identify a person either by a numeric company ID, parsed
 * through toInt and located through findById, or by a surname compared without regard to letter
 * case. createPerson and editPersonById both fill in names through readPerson, which writes
 * straight into the given Person.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace invoice_manager
{
    /// <summary>
    /// Signature of the handlers stored in MenuItem.Handler by both menus.
    /// </summary>
    delegate void MenuAction();


    class PersonMenu
    {
        public static void menu()
        {
            Dictionary<Char, MenuItem> menu = new Dictionary<char, MenuItem>();
            menu.Add('1', new MenuItem { Handler = createPerson, desc = "Vytvořit" });
            menu.Add('2', new MenuItem { Handler = writeAllPerson, desc = "Vypsat"});
            menu.Add('3', new MenuItem { Handler = editPersonById, desc = "Upravit" });
            menu.Add('4', new MenuItem { Handler = findPersonById, desc = "Najít podle IČ" });
            menu.Add('5', new MenuItem { Handler = findPersonBySurname, desc = "Najít podle Příjmení" });
            menu.Add('6', new MenuItem { Handler = delPersonById, desc = "Smazat podle IČ" });
            menu.Add('7', new MenuItem { Handler = delPersonBySurname, desc = "Smazat podle Příjmení" });
            // '*' calls Program.Return from inside this loop, which starts the main menu again.
            menu.Add('*', new MenuItem { Handler = Program.Return, desc = "Return" });
            menu.Add('0', new MenuItem { Handler = Program.Exit, desc = "Konec" });
            
            String vstup;
            while (true)
            {
                foreach (KeyValuePair<Char, MenuItem> kvp in menu)
                {
                    Console.WriteLine("[" + kvp.Key + "] - " + kvp.Value.desc);
                }
                vstup = Console.ReadLine();
                // Only the first character counts, so typing "12" runs option 1. Empty input or an
                // unknown key just prints the menu again.
                if (!String.IsNullOrEmpty(vstup) && menu.ContainsKey(vstup[0]))
                    menu[vstup[0]].Handler();
            }
        }

        public static void createPerson()
        {
            String vstup;
            Person p;
            Boolean existuje, spatneICO = false;
            do
            {
                Console.WriteLine("Zadejte IČO: ");
                vstup = Console.ReadLine();
                int tmp;
                // On a parse failure toInt returns int.MinValue, so empty or non-numeric text sets
                // spatneICO. An input of exactly -2147483648 is rejected the same way.
                spatneICO = (tmp = toInt(vstup)) == int.MinValue;
                if(spatneICO) Console.WriteLine("Špatně zadané IČO.");

                // A probe Person is built even for a bad ID, so that Program.people.Contains can
                // test for a duplicate using whatever equality Person defines.
                p = new Person(tmp);
                existuje = Program.people.Contains(p);
                if(existuje) Console.WriteLine("Osoba s tímto IČO již existuje.");
            } while (String.IsNullOrEmpty(vstup) || existuje || spatneICO);
            readPerson(p);
            // Checked again before adding, so the list never gets a second entry equal to p.
            if (!Program.people.Contains(p))
            {
                Program.people.Add(p);
            }
        }

        /// <summary>
        /// Overwrites p's Name and Surname in place, asking again for each one until a non-empty
        /// line is given. For an existing person, this is how editPersonById changes the stored
        /// record.
        /// </summary>
        public static void readPerson(Person p)
        {
            String vstup;
            do
            {
                Console.WriteLine("Zadej jméno: ");
                vstup = Console.ReadLine();
                p.Name = vstup;
            } while (String.IsNullOrEmpty(vstup));
            do{
                Console.WriteLine("Zadej příjmení: ");
                vstup = Console.ReadLine();
                p.Surname = vstup;
            }while(String.IsNullOrEmpty(vstup));
        }

        public static void writeAllPerson()
        {
            Console.WriteLine("---------------------------------------");
            if (Program.people.Count == 0)
                Console.WriteLine("Žádné osoby v seznamu.");
            else
                Program.people.ForEach(Console.WriteLine);
                
            Console.WriteLine("---------------------------------------");
        }

        public static void findPersonById()
        {
            Console.WriteLine("Zadejte IČO hledané osoby:");
            // After toInt prints its error, a bad entry becomes int.MinValue and is then looked up
            // like any other ID.
            int vstup = toInt(Console.ReadLine());
            Person p = findById(vstup);
            if (p != null)
            {
                Console.WriteLine(p.ToString());
            }
            else
            {
                Console.WriteLine("Osoba s IČ {0} nenalezena.", vstup);
            }
        }

        public static void editPersonById()
        {
            Console.WriteLine("Zadejte IČ osoby kterou chcete upravit:");
            int vstup = toInt(Console.ReadLine());
            Person p = findById(vstup);
            if (p != null)
            {
                // Edits the stored object directly. The ID is not asked for again, so it stays
                // unchanged.
                readPerson(p);
            }
            else
            {
                Console.WriteLine("Osoba s IČ {0} nenalezena.", vstup);
            }
        }

        public static void findPersonBySurname()
        {
            List<Person> nalezeni;
            Console.WriteLine("Zadejte příjmení hledané osoby:");
            String vstup = Console.ReadLine();
            // Collects every match using InvariantCultureIgnoreCase, so "novak" also matches
            // "Novak".
            nalezeni = Program.people.FindAll(delegate(Person p) { return p.Surname.Equals(vstup, StringComparison.InvariantCultureIgnoreCase); });
            if (nalezeni.Count != 0)
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("Počet nalezených osob: {0}", nalezeni.Count);
                foreach (Person p in nalezeni)
                {
                    Console.WriteLine(p.ToString());
                }
                Console.WriteLine("---------------------------------------");
            }
            else
            {
                Console.WriteLine("Osoba {0} nenalezena.", vstup);
            }
        }

        public static void delPersonById()
        {
            Console.WriteLine("Zadejte IČ osoby kterou chcete smazat:");
            int vstup = toInt(Console.ReadLine());
            Person p = findById(vstup);
            if (p != null)
            {
                // Remove locates the entry through Person's equality, and the message prints only
                // when Remove reports success.
                if (Program.people.Remove(p))
                {
                    Console.WriteLine("Osoba {0} smazána.", p.ToString());
                }
            }
            else
            {
                Console.WriteLine("Osoba s IČ {0} nenalezena.", vstup);
            }
        }

        public static void delPersonBySurname()
        {
            Console.WriteLine("Zadejte příjmení osoby kterou chcete smazat:");
            String vstup = Console.ReadLine();
            // Find returns only the first matching person, so when several people share a surname,
            // one call deletes just one of them.
            Person p = Program.people.Find(delegate(Person tmp) { return tmp.Surname.Equals(vstup, StringComparison.InvariantCultureIgnoreCase); });
            if (p != null)
            {
                if (Program.people.Remove(p))
                {
                    Console.WriteLine("Osoba {0} smazána.", p.ToString());
                }
            }
            else
            {
                Console.WriteLine("Osoba {0} nenalezena.", vstup);
            }
        }

        /// <summary>
        /// Parses with Convert.ToInt32. When the text is not a number or lies outside the Int32
        /// range, it prints an error and returns int.MinValue as a failure marker, so both "abc"
        /// and "99999999999" give int.MinValue.
        /// </summary>
        public static int toInt(String s)
        {
            int tmp = int.MinValue;
            try
            {
                tmp = Convert.ToInt32(s);
            }
            catch (FormatException)
            {
                Console.WriteLine("Error: Input string is not a sequence of digits.");
            }
            catch (OverflowException)
            {
                Console.WriteLine("Error: The number cannot fit in an Int32.");
            }
            return tmp;
        }

        public static Person findById(int id)
        {
            // Returns the first person with that CompanyId, or null when none has it.
            return Program.people.Find(delegate(Person p) { return p.CompanyId == id; });
        }

    }
}
