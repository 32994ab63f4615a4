/*
 * Describes a party to an invoice by name, company id, bank account, tax id and address. The
 * shorter constructors forward to the eight-argument one and fill missing strings with null and
 * numbers with 0. Equality and hashing depend on CompanyId alone, which is also the value
 * Invoice.toSave writes for a person. sepBankAccount splits an account string into its numeric
 * parts, and toSave writes every field pipe-separated in the eight-argument constructor's
 * parameter order.
 */
using System;

namespace invoice_manager {
    public class Person {
        private int companyId;
        private string name;
        private string surname;
        private string bankAccount;
        private string taxId;
        private string street;
        private int nr;
        private int postCode;

        public Person(int companyId) {
            this.companyId = companyId;
        }

        public Person(string name, string surname, int companyId) : this(name, surname, companyId, null, null, 0, 0, null) {
        }

        public Person(string name, string surname, int companyId, string bankAccount) : this(name, surname, companyId, bankAccount, null, 0, 0, null) {
        }

        public Person(string name, string surname, int companyId, string bankAccount, string street, int nr, int postCode) : this(name, surname, companyId, bankAccount, street, nr, postCode, null) {
        }

        public Person(string name, string surname, int companyId, string bankAccount, string street, int nr, int postCode, string taxId) {
            this.name = name;
            this.surname = surname;
            this.companyId = companyId;
            this.bankAccount = bankAccount;
            this.street = street;
            this.nr = nr;
            this.postCode = postCode;
            this.taxId = taxId;
        }

        public string Name { get => name; set => name = value; }
        public string Surname { get => surname; set => surname = value; }
        public int CompanyId { get => companyId; set => companyId = value; }
        public string BankAccount { get => bankAccount; set => bankAccount = value; }
        public string TaxId { get => taxId; set => taxId = value; }
        public string Street { get => street; set => street = value; }
        public int NR { get => nr; set => nr = value; }
        public int PostCode { get => postCode; set => postCode = value; }

        /// <summary>
        /// Metoda pro rozporcovani C. uctu na cislo uctu a kod banky
        /// </summary>
        /// <returns>pole rozporcovaneho ciso na indexech 0 - cislo uctu, 1 - kod banky</returns>
        public long[] sepBankAccount() {
            // Reads the current bankAccount, which the one- and three-argument constructors leave
            // null, while the overload needs a non-null string.
            return sepBankAccount(this.bankAccount);
        }

        /// <summary>
        /// Metoda pro rozporcovani C. uctu na cislo uctu a kod banky
        /// </summary>
        /// <returns>pole rozporcovaneho ciso na indexech 0 - cislo uctu, 1 - kod banky</returns>
        public long[] sepBankAccount(string input) {

            char[] sep = { '-', '/' };
            // Either separator splits, so 12-345678/0100 gives three parts and 345678/0100 gives
            // two, and the result has one slot per part.
            string[] strNumbs = input.Split(sep);

            long[] numbs = new long[strNumbs.Length];
            int i = 0;

            foreach (string s in strNumbs) {
                try {
                    // The index is taken before the conversion runs, so a part that fails leaves 0
                    // in its slot and later parts keep their positions: 12-ab/0100 gives 12, 0,
                    // 100, and an empty string gives a single 0. Leading zeros are lost, so 0100
                    // becomes 100.
                    numbs[i++] = Convert.ToInt64(s);
                } catch (FormatException e) {
                    Console.WriteLine("{0}: Input string is not a sequence of digits.", e);
                } catch (OverflowException e) {
                    Console.WriteLine("{0}: The number cannot fit in an Int64.", e);
                }
            }
            return numbs;
        }

        public string toSave() {
            // Null fields come out as empty text between the pipes.
            return name + "|" + surname + "|" + companyId + "|" + bankAccount + "|" + street + "|" + nr + "|" + postCode + "|" + taxId;
        }

        override
        public string ToString() {
            return "Person: " + companyId + " " + name + " " + surname;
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
            return this.companyId;
        }
    }
}
