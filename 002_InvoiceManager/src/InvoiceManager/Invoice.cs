/*
 * Models an invoice between two Person objects, holding a list of Item objects, a paid flag, and a
 * due date equal to the creation date plus a number of days. The constructors chain down to the
 * seven-argument one, which defaults paid to false and the creation date to today and derives
 * dueDate. The DueDays setter recomputes the due date the same way. toSave flattens the header
 * into one pipe-separated line that names each person only by CompanyId, and equality and hashing
 * depend on the id alone.
 */
using System;
using System.Collections.Generic;

namespace invoice_manager {
    public class Invoice {
        private int id;
        private string name;
        private Person subscriber;
        private Person supplier;
        private DateTime created;
        private DateTime dueDate;
        private int dueDays;
        private Boolean paid;

        private List<Item> items = new List<Item>();

        public Invoice(int id) {
            this.id = id;
            // Only id and the creation date are set here, so dueDate stays at the DateTime default
            // and both persons stay null until they are assigned.
            this.created = DateTime.Today;
        }

        public Invoice(int id, string name, Person subscriber, Person supplier, int dueDays) : this(id, name, subscriber, supplier, dueDays, false) {
        }

        public Invoice(int id, string name, Person subscriber, Person supplier, int dueDays, Boolean paid) : this(id, name, subscriber, supplier, dueDays, paid, DateTime.Today) {
        }

        public Invoice(int id, string name, Person subscriber, Person supplier, int dueDays, Boolean paid, DateTime created) {
            this.id = id;
            this.name = name;
            this.subscriber = subscriber;
            this.supplier = supplier;
            this.created = created;
            // A dueDays of 14 puts dueDate fourteen days after created, and a negative count puts
            // it before.
            this.dueDate = created.AddDays(dueDays);
            this.dueDays = dueDays;
            this.paid = paid;
        }

        public int ID { get => id; set => id = value; }
        public string Name { get => name; set => name = value; }
        public Person Subscriber { get => subscriber; set => subscriber = value; }
        public Person Supplier { get => supplier; set => supplier = value; }
        public List<Item> Items => items;
        public DateTime Created { get => created; }
        public DateTime DueDate { get => dueDate; }

        public int setDueDate {
            set {
                // Moves only dueDate, so dueDays keeps its old value and toSave still writes that
                // value.
                this.dueDate = this.created.AddDays(value);
            }
        }
        public int DueDays {
            get => dueDays;
            set {
                this.dueDays = value;
                this.dueDate = this.created.AddDays(value);
            }
        }
        public Boolean Paid { get => paid; set => paid = value; }

        public void addItem(Item item) {
            this.items.Add(item);
        }

        public int totalPrice() {
            int total = 0;
            foreach(Item i in this.items) {
                // Adds up each item's stored Price, so items priced 750 and 200 give 950.
                total += i.Price;
            }
            return total;
        }

        public string toSave() {
            // Items are not written, each person appears only as its CompanyId, and paid is
            // written through bool's ToString.
            return id + "|" + name + "|" + subscriber.CompanyId + "|" + supplier.CompanyId + "|" + dueDays + "|" + paid + "|" + created.ToString("dd.MM.yyyy");
        }

        override
        public string ToString() {
            return "Invoice: " + id + " od " + subscriber.Surname + "(" + subscriber.CompanyId + ") pro " + supplier.Surname + "(" + supplier.CompanyId + "), datum splatnosti: " + dueDate + " položek " + items.Count + " " + (paid ? "zaplacená":"nezaplacená");
        }

        override
        public Boolean Equals(object obj) {
            if (this.GetHashCode() == obj.GetHashCode()) {
                return true;
            }
            return false;
        }

        override
        public int GetHashCode() {
            return this.id;
        }
    }
}
