/*
 * Runs the console workflow for received invoices in Program.receivedInvoices, following the same
 * structure as the issued-invoice menu. A key read by menu selects a handler. Handlers parse IDs
 * with toInt, where int.MinValue means failure, and find records with findInvoiceById or
 * findPersonById. Creating and editing both go through readReceived, which sets due days, supplier
 * and subscriber in sequence, and a new invoice is stored only once that sequence completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace invoice_manager
{
    class ReceivedMenu
    {
        /// <summary>
        /// Rebuilds the option table on each call and loops with no exit test of its own; leaving
        /// depends on the handler that runs.
        /// </summary>
        public static void menu()
        {
            Dictionary<char, MenuItem> items = new Dictionary<char, MenuItem>();
            items.Add('1', new MenuItem { Handler = createReceived, desc = "Vytvořit" });
            items.Add('2', new MenuItem { Handler = writeAllReceived, desc = "Vypsat" });
            items.Add('3', new MenuItem { Handler = editReceivedById, desc = "Upravit" });
            items.Add('4', new MenuItem { Handler = addReceivedItem, desc = "Přidat položku" });
            items.Add('5', new MenuItem { Handler = findReceivedById, desc = "Zobrazit" });
            items.Add('6', new MenuItem { Handler = findReceivedNotPaid, desc = "Zobrazit nezaplacené" });
            items.Add('7', new MenuItem { Handler = paidReceived, desc = "Označit jako zaplacenou" });
            items.Add('8', new MenuItem { Handler = delReceivedById, desc = "Smazat podle ID" });
            items.Add('*', new MenuItem { Handler = Program.Return, desc = "Return" });
            items.Add('0', new MenuItem { Handler = Program.Exit, desc = "Konec" });

            string op;
            while (true)
            {
                // Lists every option as "[key] - description" before each read.
                foreach (KeyValuePair<char, MenuItem> kv in items)
                {
                    Console.WriteLine("[" + kv.Key + "] - " + kv.Value.desc);
                }

                op = Console.ReadLine();
                // Only the first character is used, so "71" marks an invoice as paid; blank or
                // unknown input just repeats the menu.
                if (!string.IsNullOrEmpty(op) && items.ContainsKey(op[0])) items[op[0]].Handler();
            }
        }





        /// <summary>
        /// Prompts for an ID until it parses and no equal invoice is already stored, then gathers
        /// the remaining data and saves the invoice.
        /// </summary>
        public static void createReceived()
        {
            string op;
            Invoice newInvoice;
            bool notNumber = false;
            bool found;
            int intOp;

            do
            {
                Console.WriteLine("Zadejte ID: ");
                op = Console.ReadLine();
                // A failed parse yields int.MinValue, so the literal input -2147483648 is also
                // rejected as not a number.
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                // The probe invoice is built even after a bad parse, but notNumber guarantees
                // another pass anyway. The duplicate test relies on how Invoice defines equality.
                newInvoice = new Invoice(intOp);
                found = Program.receivedInvoices.Contains(newInvoice);
                if (found)
                {
                    Console.WriteLine("Faktura s tímto ID již existuje.");
                }
            } while (string.IsNullOrEmpty(op) || found || notNumber);
            readReceived(newInvoice);
            if (!Program.receivedInvoices.Contains(newInvoice))
            {
                Program.receivedInvoices.Add(newInvoice);
            }
        }

        /// <summary>
        /// Replaces due days, supplier and subscriber on the invoice passed in, repeating each
        /// prompt until it is valid; ID, Paid and items are not touched.
        /// </summary>
        public static void readReceived(Invoice newInvoice)
        {
            string op;
            bool notNumber;
            int intOp;
            do
            {
                Console.WriteLine("Počet dní do splatnosti: ");
                op = Console.ReadLine();
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                // DueDays changes only on a valid number, so during an edit the previous value
                // stays until a correct one is entered.
                if (!notNumber) newInvoice.DueDays = intOp;
            } while (string.IsNullOrEmpty(op) || notNumber);

            Person person;


            do
            {
                Console.WriteLine("Zadejte ID dodavatele: ");
                op = Console.ReadLine();
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                // Even after a bad parse the lookup runs with int.MinValue and may add the
                // not-found message; the loop repeats because of notNumber in any case.
                if ((person = findPersonById(intOp)) != null)
                {
                    newInvoice.Supplier = person;
                }
                else
                {
                    Console.WriteLine("Dodavatel nenalezen.");
                }

            } while (string.IsNullOrEmpty(op) || notNumber || person == null);

            do
            {
                Console.WriteLine("Zadejte ID odběratele: ");
                op = Console.ReadLine();
                notNumber = (intOp = toInt(op)) == int.MinValue;
                if (notNumber)
                {
                    Console.WriteLine("Zadejte číslo.");
                }
                // The subscriber follows the same rule, and nothing stops it from being the same
                // person as the supplier.
                if ((person = findPersonById(intOp)) != null)
                {
                    newInvoice.Subscriber = person;
                }
                else
                {
                    Console.WriteLine("Odběratel nenalezen.");
                }

            } while (string.IsNullOrEmpty(op) || notNumber || person == null);
        }

        /// <summary>
        /// Writes each received invoice between rulers via ToString, or a placeholder line if there
        /// are none.
        /// </summary>
        public static void writeAllReceived()
        {
            Console.WriteLine("---------------------------------------");
            if (Program.receivedInvoices.Count == 0) Console.WriteLine("Žádné položky v seznamu.");
            else Program.receivedInvoices.ForEach(Console.WriteLine);
            Console.WriteLine("---------------------------------------");
        }

        /// <summary>
        /// Displays one received invoice with all its items; unparsable input becomes int.MinValue
        /// and leads to the not-found message.
        /// </summary>
        public static void findReceivedById()
        {
            Console.WriteLine("Zadejte ID hledané faktury:");
            int id = toInt(Console.ReadLine());
            Invoice found = findInvoiceById(id);
            if (found != null)
            {
                Console.WriteLine("---------------------------------------");
                Console.WriteLine("Faktura - ID: {0}; zaplacena: {1}", found.ID, found.Paid);
                // For invoices created here, readIssued's counterpart readReceived has set both
                // parties, so these ToString calls have objects to act on.
                Console.WriteLine("Dodavatel: {0}", found.Supplier.ToString());
                Console.WriteLine("Odberatel: {0}", found.Subscriber.ToString());
                Console.WriteLine("Datum vystavení: {0}; datum splatnosti: {1}", found.Created, found.DueDate);
                foreach (Item it in found.Items)
                {
                    Console.WriteLine(it.ToString());
                }
                Console.WriteLine("---------------------------------------");
            }
            else
            {
                Console.WriteLine("Faktura s ID {0} nenalezena.", id);
            }
        }

        /// <summary>
        /// Accepts item lines for the chosen invoice until QUIT is typed, in any letter case.
        /// </summary>
        public static void addReceivedItem()
        {
            Console.WriteLine("Zadejte ID faktury ke které chce přidat položku:");
            int id = toInt(Console.ReadLine());
            Invoice found = findInvoiceById(id);
            if (found != null)
            {
                Console.WriteLine("Zadejte položku ve tvaru: (QUIT pro konec)");
                Console.WriteLine("ID POPIS POČET_KUSŮ CENA_ZA_KUS - vše oddělené mezerami.");
                string input;
                while (!(input = Console.ReadLine()).Equals("QUIT", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Fields are split on single spaces, so a description containing a space or a
                    // line with a double space fails the four-field check. For example, "2 Kabel 5
                    // 40" creates ID 2, description "Kabel", quantity 5 and unit price 40.
                    string[] splitted = input.Split(' ');
                    if (splitted.Length == 4)
                    {
                        Item i = new Item(
                            toInt(splitted[0]),
                            splitted[1],
                            toInt(splitted[2]),
                            toInt(splitted[3])
                        );
                        // Each failed number was already reported by toInt; any of the three
                        // reading back as int.MinValue rejects the line, and input continues.
                        if (i.ID == int.MinValue || i.Quantity == int.MinValue || i.PricePerQ == int.MinValue) Console.WriteLine("Zadejte číslo.");
                        else found.addItem(i);
                    } else {
                        Console.WriteLine("Špatný počet argumentů");
                    } 
                }
            }
            else
            {
                Console.WriteLine("Faktura s ID {0} nenalezena.", id);
            }
        }

        /// <summary>
        /// Runs readReceived again on an existing invoice, so all three of its fields have to be
        /// re-entered.
        /// </summary>
        public static void editReceivedById()
        {
            Console.WriteLine("Zadejte ID faktury kterou chcete upravit:");
            int id = toInt(Console.ReadLine());
            Invoice found = findInvoiceById(id);
            if (found != null)
            {
                readReceived(found);
            }
            else
            {
                Console.WriteLine("Faktura s ID {0} nenalezena.", id);
            }
        }

        /// <summary>
        /// Prints only invoices whose Paid is false; with none unpaid, just the two rulers appear.
        /// </summary>
        public static void findReceivedNotPaid()
        {
            Console.WriteLine("---------------------------------------");
            foreach(Invoice inv in Program.receivedInvoices) {
                if(!inv.Paid) Console.WriteLine(inv.ToString());
            }
            Console.WriteLine("---------------------------------------");
        }

        /// <summary>
        /// Sets Paid to true; this class offers no way to reset it.
        /// </summary>
        public static void paidReceived()
        {
            Console.WriteLine("Zadejte ID faktury která byla zaplacena:");
            int id = toInt(Console.ReadLine());
            Invoice found = findInvoiceById(id);
            if (found != null)
            {
                found.Paid = true;
                Console.WriteLine("Faktura {0} byla označena jako zaplacená.", found.ID);
            }
            else
            {
                Console.WriteLine("Faktura s ID {0} nenalezena.", id);
            }
        }

        public static void delReceivedById()
        {
            Console.WriteLine("Zadejte ID faktury kterou chcete smazat:");
            int id = toInt(Console.ReadLine());
            Invoice found = findInvoiceById(id);
            if (found != null)
            {
                // Remove takes out the first entry equal to the found invoice, and the
                // confirmation appears only on success.
                if (Program.receivedInvoices.Remove(found))
                {
                    Console.WriteLine("Faktura {0} smazána.", found.ToString());
                }
            }
            else
            {
                Console.WriteLine("Faktura s ID {0} nenalezena.", id);
            }
        }

        /// <summary>
        /// Parses with Convert.ToInt32 and returns int.MinValue after printing the reason for a
        /// format or overflow error; an empty string counts as a format error, and null converts to
        /// 0.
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
        public static Person findPersonById(int id)
        {
            // Finds the first person in Program.people with the given CompanyId, or returns null.
            return Program.people.Find(p => p.CompanyId == id);
        }

        public static Invoice findInvoiceById(int id)
        {
            // Looks only in received invoices and returns the first with that ID, or null.
            return Program.receivedInvoices.Find(inv => inv.ID == id);
        }
    }
}
