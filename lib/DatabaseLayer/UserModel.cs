using System;

namespace DatabaseLayer
{
    /// <summary>The signed-in user's e-mail and RSA public key, kept in SYS_USER_INFO by e-mail.</summary>
    public class UserModel
    {
        public string EmailAddress_ { get; set; }
        public string Modulus_ { get; set; }
        public string Exponent_ { get; set; }

        /// <summary>Loads the key stored for EmailAddress_; returns the number of rows found.</summary>
        public int select_using_email()
        {
            clsSYS_USER_INFO_TB tb = new clsSYS_USER_INFO_TB();
            tb.EMAIL = EmailAddress_;
            int count = tb.SelectOwn();
            if (count > 0)
            {
                Modulus_ = tb.MODULUS;
                Exponent_ = tb.EXPONENT;
            }
            return count;
        }

        /// <summary>Stores the key under EmailAddress_ with the current time as LASTTIMESTAMP.</summary>
        public void save_using_email()
        {
            clsSYS_USER_INFO_TB tb = new clsSYS_USER_INFO_TB();
            tb.EMAIL = EmailAddress_;
            tb.MODULUS = Modulus_;
            tb.EXPONENT = Exponent_;
            tb.LASTTIMESTAMP = DateTime.Now.ToString("yyyyMMddHHmmss");
            if (tb.Update() == 0)
                tb.Insert();
        }
    }
}
