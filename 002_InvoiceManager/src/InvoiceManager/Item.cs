/*
 * Holds one invoice line with a quantity, a unit price and a total price that the four-argument
 * constructor sets to their product. toSave writes the inputs in that constructor's parameter
 * order, and equality and hashing depend on the id alone.
 */
using System;

namespace invoice_manager {
    public class Item {
        private int id;
        private string description;
        private int quantity;
        private int pricePerQ;
        private int price;

        public Item(int id) {
            this.id = id;
        }

        public Item(int id, string desc) : this(id, desc, 0, 0) {
        }

        public Item(int id, string desc, int quantity , int pricePerQuantity) {
            this.id = id;
            this.description = desc;
            this.quantity = quantity;
            this.pricePerQ = pricePerQuantity;
            // Price is computed only here, so 3 x 250 gives 750 and the two-argument constructor
            // gives 0. Later changes to Quantity or PricePerQ leave Price as it is.
            this.price = this.quantity * this.pricePerQ;
        }

        public int ID { get => id; set => id = value; }
        public string Description { get => description; set => description = value; }
        public int Quantity { get => quantity; set => quantity = value; }
        public int PricePerQ { get => pricePerQ; set => pricePerQ = value; }
        public int Price { get => price; set => price = value; }

        public string toSave() {
            // Price is not written, because it follows from the last two fields.
            return id + "|" + description + "|" + quantity + "|" + pricePerQ;
        }

        override
        public string ToString() {
            return "Item: " + id + " " + description + " " + quantity + " x " + pricePerQ + " = " + price;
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
