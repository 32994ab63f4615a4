/*
 * Writes the people, items and invoices lists to text files, one record per line, using whatever
 * each object's toSave returns. The three methods all follow the same steps and share one writer
 * field: open the file, write every element, report to the console, then close. Failures are
 * printed and swallowed, so a caller gets no signal that saving failed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace invoice_manager
{
    public class DataExporter
    {
        /// <summary>
        /// All three save methods share this writer. Each call replaces it with a new writer and
        /// closes it at the end, so calls must not overlap.
        /// </summary>
        private StreamWriter sw;

        public void savePeople(string file, List<Person> people)
        {
            try
            {
                // Creating the writer creates the file or overwrites its existing contents, so an
                // empty list leaves an empty file.
                this.sw = new StreamWriter(file);
                Console.WriteLine("Ukládá dat do souboru {0}", file);
                foreach (Person p in people)
                {
                    sw.WriteLine(p.toSave());
                }
                Console.WriteLine("Data byla uložena.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Soubor {0} nenalezen nebo do něj nelze zapisovat.", file);
                Console.WriteLine(e.Message);
            }
            // Closing after the catch rather than inside the try also flushes lines written before
            // an exception, so a partial file stays on disk.
            if (this.sw != null)
                this.sw.Close();
        }

        public void saveItems(string file, List<Item> items)
        {
            try
            {
                this.sw = new StreamWriter(file);
                Console.WriteLine("Ukládá dat do souboru {0}", file);
                foreach (Item i in items)
                {
                    sw.WriteLine(i.toSave());
                }
                Console.WriteLine("Data byla uložena.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Soubor {0} nenalezen nebo do něj nelze zapisovat.", file);
                Console.WriteLine(e.Message);
            }
            if (this.sw != null)
                this.sw.Close();
        }

        public void saveInvoices(string file, List<Invoice> invoices)
        {
            try
            {
                this.sw = new StreamWriter(file);
                Console.WriteLine("Ukládá dat do souboru {0}", file);
                foreach (Invoice i in invoices)
                {
                    sw.WriteLine(i.toSave());
                }
                Console.WriteLine("Data byla uložena.");
            }
            catch (Exception e)
            {
                Console.WriteLine("Soubor {0} nenalezen nebo do něj nelze zapisovat.", file);
                Console.WriteLine(e.Message);
            }
            if (this.sw != null)
                this.sw.Close();
        }
    }
}
