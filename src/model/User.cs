/*
 * Holds a user's id, guid and company. The two-argument constructor leaves id at 0. It also offers
 * a static email check.
 */
using System;
using System.Net.Mail;

namespace LORDEREL.model {
    class User {
        private int id;
        private Guid guid;
        private string company;

        public int Id { get => id; set => id = value; }
        public Guid Guid { get => guid; set => guid = value; }
        public string Company { get => company; set => company = value; }

        public User (int id, Guid guid, string company)
        {
            this.id = id;
            this.guid = guid;

            this.company = company;
        }

        public User( Guid guid, string company)
        {
            this.guid = guid;

            this.company = company;
        }

        public static bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                // Any parse exception, including those for null or empty input, makes the check
                // return false.
                return false;
            }
        }
    }
}
