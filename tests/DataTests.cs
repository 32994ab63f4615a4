/*
 * Checks the text-file storage: DataLoader reads pipe-separated people, item and invoice files,
 * and DataExporter writes files that DataLoader reads back the same. Each test gets its own random
 * folder under the temp path, made in the constructor and deleted with its contents in Dispose.
 * The round-trip test fills Program's static lists through the issued-invoice menu, so it relies
 * on the assembly-wide ban on parallel tests.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace invoice_manager.Tests
{
    public class DataTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets a fresh folder name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DataTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private string PathOf(string name)
        {
            return Path.Combine(folder, name);
        }

        [Fact]
        public void LoadsTheDataFilesAndReportsAMissingOne()
        {
            File.WriteAllText(PathOf("people.txt"), "Jan|Novak|1||||0|\nEva|Nova|2||||0|\n");
            File.WriteAllText(PathOf("items.txt"), "1|Sroub|3|10\n");
            // The expected due date of 9.12.2026 is the creation date 25.11.2026 plus the 14 due
            // days.
            File.WriteAllText(PathOf("issuedInvoices.txt"), "7|F7|1|2|14|True|25.11.2026\n");
            DataLoader dl = new DataLoader();

            var people = dl.loadPeople(PathOf("people.txt"));
            Assert.Equal(new[] { "Novak", "Nova" }, people.ConvertAll(p => p.Surname));
            Assert.Equal(30, Assert.Single(dl.loadItems(PathOf("items.txt"))).Price);
            Invoice invoice = Assert.Single(dl.loadInvoices(PathOf("issuedInvoices.txt"), people));
            Assert.Equal(new DateTime(2026, 11, 25), invoice.Created);
            Assert.Equal(new DateTime(2026, 12, 9), invoice.DueDate);
            Assert.True(invoice.Paid);
            // Assert.Same shows that the invoice holds the Person objects from the list passed in,
            // not copies of them.
            Assert.Same(people[0], invoice.Subscriber);
            Assert.Same(people[1], invoice.Supplier);

            // A missing file gives an empty list and a printed message, not an exception, and Run
            // captures that text.
            string output = MenuTests.Run(() => Assert.Empty(dl.loadInvoices(PathOf("receivedInvoices.txt"), people)), "");
            Assert.Contains("Soubor " + PathOf("receivedInvoices.txt") + " nenalezen", output);
        }

        [Fact]
        public void WhatExitSavesTheNextStartLoads()
        {
            Program.people.Clear();
            Program.issuedInvoices.Clear();
            Program.people.Add(new Person("Jan", "Novak", 1));
            Program.people.Add(new Person("Eva", "Nova", 2));
            var items = new System.Collections.Generic.List<Item> { new Item(1, "Sroub", 3, 10) };
            // The input gives id 1, 14 due days, supplier 1 and subscriber 2, so the due date is
            // today plus 14.
            MenuTests.Run(IssuedMenu.createIssued, "1\n14\n1\n2\n");
            Program.issuedInvoices[0].Paid = true;
            // Its due date is the creation date 25.12.2026 plus 30 days, which is 24.1.2027, and
            // the loader must rebuild it from the saved fields.
            Program.issuedInvoices.Add(new Invoice(2, "F2", Program.people[1], Program.people[0], 30, false, new DateTime(2026, 12, 25)));
            DataExporter de = new DataExporter();
            de.savePeople(PathOf("people.txt"), Program.people);
            de.saveItems(PathOf("items.txt"), items);
            de.saveInvoices(PathOf("issuedInvoices.txt"), Program.issuedInvoices);

            DataLoader dl = new DataLoader();
            var people = dl.loadPeople(PathOf("people.txt"));
            var invoices = dl.loadInvoices(PathOf("issuedInvoices.txt"), people);
            Assert.Equal(Program.people.Select(p => p.toSave()), people.Select(p => p.toSave()));
            Assert.Equal(items.Select(i => i.toSave()), dl.loadItems(PathOf("items.txt")).Select(i => i.toSave()));
            Assert.Equal(Program.issuedInvoices.Select(i => i.toSave()), invoices.Select(i => i.toSave()));
            Assert.Equal(Program.issuedInvoices.Select(i => i.Created), invoices.Select(i => i.Created));
            Assert.Equal(new[] { DateTime.Today.AddDays(14), new DateTime(2027, 1, 24) }, invoices.Select(i => i.DueDate));
            Assert.Equal(new[] { true, false }, invoices.Select(i => i.Paid));
            Assert.Same(people[0], invoices[0].Supplier);
            Assert.Same(people[1], invoices[0].Subscriber);
        }
    }
}
