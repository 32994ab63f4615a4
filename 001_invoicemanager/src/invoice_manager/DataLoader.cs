/*
 * Reads people, items and invoices back from text files in which each line holds one record, with
 * fields separated by '|'. Objects are built from the fields by position. Invoices store the
 * subscriber and supplier as company IDs, so loadInvoices needs the people list already loaded to
 * resolve them. All three loaders share one reader field and the same steps (open, read, report,
 * close), and each returns whatever was parsed before any error.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace invoice_manager
{
    /// <summary>
    /// Tato třída je zodpovědná za načtení dat ze souboru.
    /// 
    /// </summary>
    public class DataLoader
    {
        /// <summary>
        /// The reader state sits in fields shared by all loaders, so the loaders must not run at
        /// the same time.
        /// </summary>
        private string line;
        private StreamReader sr;

        public List<Person> loadPeople(string file)
        {
            List<Person> people = new List<Person>();

            try
            {
                this.sr = new StreamReader(file);
                Console.WriteLine("Načítám data ze souboru {0}", file);

                // Any exception stops reading, such as a line with fewer than eight fields
                // throwing on data[7]. Lines parsed before it stay in the returned list.
                while ((line = sr.ReadLine()) != null)
                {
                    string[] data = line.Split('|');
                    // Fields 2, 5 and 6 are numbers. A malformed one becomes int.MinValue through
                    // toInt instead of stopping the load.
                    people.Add(new Person(data[0], data[1], toInt(data[2]), data[3], data[4], toInt(data[5]), toInt(data[6]), data[7]));
                }

                Console.WriteLine("Data byla načtena.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Soubor {0} nenalezen nebo není co číst.", file);
                Console.WriteLine(e.Message);
            }
            
            if (this.sr != null)
                this.sr.Close();

            return people;
        }

        public List<Item> loadItems(string file)
        {
            List<Item> items = new List<Item>();

            try
            {
                this.sr = new StreamReader(file);
                Console.WriteLine("Načítám data ze souboru {0}", file);

                while ((line = sr.ReadLine()) != null)
                {
                    string[] data = line.Split('|');
                    items.Add(new Item(toInt(data[0]), data[1], toInt(data[2]), toInt(data[3])));
                }

                Console.WriteLine("Data byla načtena.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Soubor {0} nenalezen nebo není co číst.", file);
                Console.WriteLine(e.Message);
            }

            if (this.sr != null)
                this.sr.Close();

            return items;
        }

        public List<Invoice> loadInvoices(string file, List<Person> people)
        {
            List<Invoice> invoices = new List<Invoice>();

            try
            {
                this.sr = new StreamReader(file);
                Console.WriteLine("Načítám data ze souboru {0}", file);

                while ((line = sr.ReadLine()) != null)
                {
                    string[] data = line.Split('|');

                    // Both IDs are matched against CompanyId. An unknown ID yields null instead of
                    // an error.
                    Person subscriber = findPersonById(toInt(data[2]), people);
                    Person supplier = findPersonById(toInt(data[3]), people);

                    DateTimeFormatInfo userDateFormat = new DateTimeFormatInfo();
                    userDateFormat.ShortDatePattern = "dd-MM-yyyy";
                    userDateFormat.DateSeparator = ".";
                    // The date in field 6 is parsed with the custom format info, which puts day
                    // before month, instead of the current culture's order.
                    DateTime dueDate = Convert.ToDateTime(data[6], userDateFormat);

                    invoices.Add(new Invoice(toInt(data[0]), data[1], subscriber, supplier, toInt(data[4]), toBoolean(data[5]), dueDate));
                }

                Console.WriteLine("Data byla načtena.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Soubor {0} nenalezen nebo není co číst.", file);
                Console.WriteLine(e.Message);
            }

            if (this.sr != null)
                this.sr.Close();

            return invoices;
        }

        public static int toInt(string s)
        {
            // int.MinValue marks a field that is not a valid number or does not fit in Int32. The
            // caller gets no exception.
            int returnValue = int.MinValue;
            try
            {
                returnValue = Convert.ToInt32(s);
            }
            catch (FormatException)
            {
                Console.WriteLine("Error: Input string is not a sequence of digits.");
            }
            catch (OverflowException)
            {
                Console.WriteLine("Error: The number cannot fit in an Int32.");
            }
            return returnValue;
        }

        private static bool toBoolean(string value)
        {
            // Any text other than true or false, compared ignoring case, gives false.
            bool returnValue = false;
            try
            {
                returnValue = Convert.ToBoolean(value);
            }
            catch (FormatException)
            {
                Console.WriteLine("Unable to convert '{0}' to a Boolean.", value);
            }

            return returnValue;
        }

        public static Person findPersonById(int id, List<Person> people)
        {
            // Returns the first person whose CompanyId matches, or null when none does.
            return people.Find(p => p.CompanyId == id);
        }
    }
}
