using System;
using System.IO;
using Xunit;

namespace invoice_manager.Tests
{
    public class DataTests : IDisposable
    {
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
            File.WriteAllText(PathOf("issuedInvoices.txt"), "7|F7|1|2|14|True|25.11.2026\n");
            DataLoader dl = new DataLoader();

            var people = dl.loadPeople(PathOf("people.txt"));
            Assert.Equal(new[] { "Novak", "Nova" }, people.ConvertAll(p => p.Surname));
            Assert.Equal(30, Assert.Single(dl.loadItems(PathOf("items.txt"))).Price);
            Invoice invoice = Assert.Single(dl.loadInvoices(PathOf("issuedInvoices.txt"), people));
            Assert.Equal(new DateTime(2026, 11, 25), invoice.Created);
            Assert.Equal(new DateTime(2026, 12, 9), invoice.DueDate);
            Assert.True(invoice.Paid);
            Assert.Same(people[0], invoice.Subscriber);
            Assert.Same(people[1], invoice.Supplier);

            string output = MenuTests.Run(() => Assert.Empty(dl.loadInvoices(PathOf("receivedInvoices.txt"), people)), "");
            Assert.Contains("Soubor " + PathOf("receivedInvoices.txt") + " nenalezen", output);
        }
    }
}
