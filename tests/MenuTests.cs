/*
 * Drives the console menus for people, items, and issued and received invoices by feeding them
 * typed lines and matching what they print. Run swaps Console input and output for a string reader
 * and writer, so a handler reads scripted answers and its text comes back as a string. The
 * handlers share Program's static lists, which the constructor empties before each test.
 * InvoiceMenuWorks holds one script that both invoice menus must pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// The menu handlers share Program's static lists and the console.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace invoice_manager.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// xUnit runs this before every test, so each test starts from empty lists, whatever the
        /// last one left.
        /// </summary>
        public MenuTests()
        {
            Program.people.Clear();
            Program.items.Clear();
            Program.issuedInvoices.Clear();
            Program.receivedInvoices.Clear();
        }

        /// <summary>Runs a handler on typed input and returns what it wrote.</summary>
        public static string Run(Action handler, string input)
        {
            // Each call makes a new reader and writer, so the result holds only this handler's
            // output.
            StringWriter output = new StringWriter();
            Console.SetIn(new StringReader(input));
            Console.SetOut(output);
            handler();
            return output.ToString();
        }

        [Fact]
        public void PersonMenuCreatesListsFindsAndDeletes()
        {
            // The input "abc" is not a number, so the IČO is asked for again and 1 is taken; in
            // the next call 1 already exists, so 2 is used.
            Assert.Contains("Špatně zadané IČO.", Run(PersonMenu.createPerson, "abc\n1\nJan\nNovak\n"));
            Assert.Contains("Osoba s tímto IČO již existuje.", Run(PersonMenu.createPerson, "1\n2\nEva\nNova\n"));
            string all = Run(PersonMenu.writeAllPerson, "");
            Assert.Contains("Person: 1 Jan Novak", all);
            Assert.Contains("Person: 2 Eva Nova", all);
            Assert.Contains("Person: 2 Eva Nova", Run(PersonMenu.findPersonById, "2\n"));
            // The lower-case "novak" still finds Novak, and "NOVA" below deletes Nova, so surnames
            // match without regard to case.
            Assert.Contains("Počet nalezených osob: 1", Run(PersonMenu.findPersonBySurname, "novak\n"));
            Assert.Contains("Osoba s IČ 3 nenalezena.", Run(PersonMenu.findPersonById, "3\n"));
            Run(PersonMenu.delPersonById, "1\n");
            Run(PersonMenu.delPersonBySurname, "NOVA\n");
            Assert.Empty(Program.people);
        }

        [Fact]
        public void ItemMenuCreatesListsFindsAndDeletes()
        {
            // The quantity "x" is refused and asked for again; 3 pieces at 10 give the total of
            // 30.
            Run(ItemMenu.createItem, "1\nSroub\nx\n3\n10\n");
            Assert.Contains("Item: 1 Sroub 3 x 10 = 30", Run(ItemMenu.writeAllItem, ""));
            Assert.Contains("Item: 1 Sroub 3 x 10 = 30", Run(ItemMenu.findItemById, "1\n"));
            Run(ItemMenu.delItemById, "1\n");
            Assert.Empty(Program.items);
        }

        [Fact]
        public void IssuedMenuWorks()
        {
            InvoiceMenuWorks(Program.issuedInvoices, IssuedMenu.createIssued, IssuedMenu.writeAllIssued, IssuedMenu.addIssuedItem,
                IssuedMenu.findIssuedById, IssuedMenu.findIssuedNotPaid, IssuedMenu.paidIssued, IssuedMenu.delIssuedById);
        }

        [Fact]
        public void ReceivedMenuWorks()
        {
            InvoiceMenuWorks(Program.receivedInvoices, ReceivedMenu.createReceived, ReceivedMenu.writeAllReceived, ReceivedMenu.addReceivedItem,
                ReceivedMenu.findReceivedById, ReceivedMenu.findReceivedNotPaid, ReceivedMenu.paidReceived, ReceivedMenu.delReceivedById);
        }

        [Fact]
        public void EditAsksAgainWhatCreateAsks()
        {
            Program.people.Add(new Person("Jan", "Novak", 1));
            Program.people.Add(new Person("Eva", "Nova", 2));
            Program.items.Add(new Item(1, "Sroub", 3, 10));
            Program.receivedInvoices.Add(new Invoice(1, "F1", Program.people[0], Program.people[1], 14, false, new DateTime(2026, 12, 1)));

            Run(PersonMenu.editPersonById, "1\nPetr\nSvoboda\n");
            Assert.Contains("Person: 1 Petr Svoboda", Run(PersonMenu.writeAllPerson, ""));
            Run(ItemMenu.editItemById, "1\nMatka\n2\n5\n");
            Assert.Contains("Item: 1 Matka 2 x 5 = 10", Run(ItemMenu.writeAllItem, ""));
            // The script is id 1, 30 due days and supplier 1, then subscriber 9, which no person
            // has, so it is asked for again and 2 is taken.
            Assert.Contains("Odběratel nenalezen.", Run(ReceivedMenu.editReceivedById, "1\n30\n1\n9\n2\n"));
            Invoice invoice = Program.receivedInvoices[0];
            // The due date is the kept creation date 1.12.2026 plus the new 30 days, not today
            // plus 30.
            Assert.Equal(new DateTime(2026, 12, 31), invoice.DueDate);
            Assert.Equal(30, invoice.DueDays);
            Assert.Equal(1, invoice.Supplier.CompanyId);
            Assert.Equal(2, invoice.Subscriber.CompanyId);
            Assert.Contains("Faktura s ID 7 nenalezena.", Run(IssuedMenu.editIssuedById, "7\n"));
        }

        /// <summary>
        /// Runs one script against either invoice menu, given as its list and seven handlers, so
        /// both menus must ask the same questions in the same order.
        /// </summary>
        private static void InvoiceMenuWorks(List<Invoice> invoices, Action create, Action writeAll, Action addItem,
            Action show, Action notPaid, Action paid, Action delete)
        {
            Program.people.Add(new Person("Jan", "Novak", 1));
            Program.people.Add(new Person("Eva", "Nova", 2));

            // The "x" for the due days and supplier 9 are refused and asked for again, so the
            // invoice gets 14 days, supplier 1 and subscriber 2.
            Assert.Contains("Dodavatel nenalezen.", Run(create, "1\nx\n14\n9\n1\n2\n"));
            Invoice invoice = Assert.Single(invoices);
            Assert.Equal(DateTime.Today.AddDays(14), invoice.DueDate);
            Assert.Equal(1, invoice.Supplier.CompanyId);
            Assert.Equal(2, invoice.Subscriber.CompanyId);

            // Item lines take the form "id name quantity price" until QUIT; "1 2" has too few
            // fields, and "2 Matka x 5" adds nothing, since the total stays 3 x 10 = 30.
            Assert.Contains("Špatný počet argumentů", Run(addItem, "1\n1 Sroub 3 10\n1 2\n2 Matka x 5\nQUIT\n"));
            Assert.Equal(30, invoice.totalPrice());
            Assert.Contains("Invoice: 1", Run(writeAll, ""));
            Assert.Contains("Item: 1 Sroub 3 x 10 = 30", Run(show, "1\n"));
            Assert.Contains("Invoice: 1", Run(notPaid, ""));
            // Once paid, invoice 1 drops out of the unpaid listing that is checked next.
            Run(paid, "1\n");
            Assert.DoesNotContain("Invoice: 1", Run(notPaid, ""));
            Run(delete, "1\n");
            Assert.Empty(invoices);
        }
    }
}
