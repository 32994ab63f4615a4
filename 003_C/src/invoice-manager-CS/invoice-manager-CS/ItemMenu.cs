/*
 * Maintains the standalone item list Program.items through a console menu that passes the first
 * typed character to a handler. createItem and editItemById both run readItem, which fills
 * description, quantity and unit price and then derives the total price. Lookups go through
 * findById, and numeric input goes through toInt, whose int.MinValue result marks a failed parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace invoice_manager
{
    class ItemMenu
    {
        /// <summary>
        /// Same dispatch loop as the invoice menus: only the first character of a line selects an
        /// option, and the loop itself never ends.
        /// </summary>
        public static void menu()
        {
            Dictionary<char, MenuItem> items = new Dictionary<char, MenuItem>();
            items.Add('1', new MenuItem { Handler = createItem, desc = "Vytvořit" });
            items.Add('2', new MenuItem { Handler = writeAllItem, desc = "Vypsat" });
            items.Add('3', new MenuItem { Handler = editItemById, desc = "Upravit" });
            items.Add('4', new MenuItem { Handler = findItemById, desc = "Najít podle ID" });
            items.Add('5', new MenuItem { Handler = delItemById, desc = "Smazat podle ID" });
            items.Add('*', new MenuItem { Handler = Program.Return, desc = "Return" });
            items.Add('0', new MenuItem { Handler = Program.Exit, desc = "Konec" });

            string op;
            while (true)
            {
                foreach (KeyValuePair<char, MenuItem> kv in items)
                {
                    Console.WriteLine("[" + kv.Key + "] - " + kv.Value.desc);
                }

                op = Console.ReadLine();
                if (!string.IsNullOrEmpty(op) && items.ContainsKey(op[0])) items[op[0]].Handler();
            }
        }





        public static void createItem()
        {
            string op;
            Item newItem;
            bool notNumber = false;
            bool found;
            int intOp;

            // Keeps asking until the ID is non-empty, parses, and matches no item already in the
            // list.
            do
            {
                Console.WriteLine("Zadejte ID: ");
                op = Console.ReadLine();
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                newItem = new Item(intOp);
                found = Program.items.Contains(newItem);
                if (found)
                {
                    Console.WriteLine("Položka s tímto ID již existuje.");
                }
            } while (string.IsNullOrEmpty(op) || found || notNumber);
            // The item is filled completely before it is added, so the list never holds one with
            // unset fields from this path.
            readItem(newItem);
            if(!Program.items.Contains(newItem))
            {
                Program.items.Add(newItem);
            }
        }

        /// <summary>
        /// Sets every editable field of the item, and each prompt repeats until its input is valid.
        /// </summary>
        public static void readItem(Item newItem)
        {
            string op;
            bool notNumber;
            int intOp;
            do
            {
                Console.WriteLine("Zadej popis: ");
                op = Console.ReadLine();
                // Any non-empty line is accepted, spaces included, unlike the space-separated item
                // entry in the invoice menus.
                newItem.Description = op;
            } while (string.IsNullOrEmpty(op));
            do
            {
                Console.WriteLine("Zadej počet kusů: ");
                op = Console.ReadLine();
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                // Quantity briefly holds int.MinValue after a bad entry, but the loop ends only
                // once a valid number replaces it.
                newItem.Quantity = intOp;
            } while (string.IsNullOrEmpty(op) || notNumber);

            do
            {
                Console.WriteLine("Zadej cenu: ");
                op = Console.ReadLine();
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                newItem.PricePerQ = intOp;
            } while (string.IsNullOrEmpty(op) || notNumber);
            // Price is computed only after both inputs are final and is recomputed on every edit;
            // for example, 4 pieces at 250 give 1000.
            newItem.Price = newItem.Quantity * newItem.PricePerQ;
        }

        /// <summary>
        /// Prints each item through its ToString, or a placeholder when the list is empty.
        /// </summary>
        public static void writeAllItem()
        {
            Console.WriteLine("---------------------------------------");
            if (Program.items.Count == 0) Console.WriteLine("Žádné položky v seznamu.");
            else Program.items.ForEach(Console.WriteLine);
            Console.WriteLine("---------------------------------------");
        }

        /// <summary>
        /// A bad ID parses to int.MinValue, which createItem never assigns, so it ends in the
        /// not-found message.
        /// </summary>
        public static void findItemById()
        {
            Console.WriteLine("Zadejte ID hledané položky:");
            int id = toInt(Console.ReadLine());
            Item found = findById(id);
            if (found != null)
            {
                Console.WriteLine(found.ToString());
            }
            else
            {
                Console.WriteLine("Pložka s ID {0} nenalezena.", id);
            }
        }

        /// <summary>
        /// Re-enters description, quantity and price for an existing item; its ID stays the same.
        /// </summary>
        public static void editItemById()
        {
            Console.WriteLine("Zadejte ID Položky kterou chcete upravit:");
            int id = toInt(Console.ReadLine());
            Item found = findById(id);
            if (found != null)
            {
                readItem(found);
            }
            else
            {
                Console.WriteLine("Položka s ID {0} nenalezena.", id);
            }
        }

        public static void delItemById()
        {
            Console.WriteLine("Zadejte ID položky kterou chcete smazat:");
            int id = toInt(Console.ReadLine());
            Item found = findById(id);
            if (found != null)
            {
                // Reports the deletion only when Remove actually removed an entry.
                if(Program.items.Remove(found))
                {
                    Console.WriteLine("Položka {0} smazána.", found.ToString());
                }
            }
            else
            {
                Console.WriteLine("Položka s ID {0} nenalezena.", id);
            }
        } 

        /// <summary>
        /// Same parser as in the invoice menus: int.MinValue on format or overflow errors, and 0
        /// for a null string.
        /// </summary>
        public static int toInt(string s)
        {
            int i = int.MinValue;
            try
            {
                i = Convert.ToInt32(s);
            }
            catch (FormatException)
            {
                Console.WriteLine("Error: Input string is not a sequence of digits.");
            }
            catch (OverflowException)
            {
                Console.WriteLine("Error: The number cannot fit in an Int32.");
            }

            return i;
        }
        /// <summary>
        /// Searches Program.items only, not the items attached to invoices, and returns the first
        /// match or null.
        /// </summary>
        public static Item findById(int id)
        {
            return Program.items.Find(item => item.ID == id);
        }
    }
}
