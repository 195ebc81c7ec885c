using System;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;

namespace AlneNex.Licensing
{

    /// <summary>
    /// This abstraction represents a license key that identifies the product,
    /// the purchase ID and the purchase date for which this license is valid.
    /// </summary>
    public class LicenseKey
    {
        #region Static Members
        /// <summary>
        /// Keys are 10 bytes, with fields split into nibbles scattered among random bits. They are
        /// rendered as a product prefix plus 16 base-32 characters.
        /// </summary>
        static RandomNumberGenerator mg_random = RandomNumberGenerator.Create();

        /// <summary>
        /// Encoding uses this array and decoding uses mg_dictionaryString, so both must list the
        /// same characters in the same order. G, I, O and S are not among them.
        /// </summary>
        static char[] mg_dictionary = new char[] {
            'A', 'B', 'C', 'D', 'E', 'F', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'Q', 'R',
            'T', 'U', 'V', 'W', 'X', 'Y', 'Z',
            '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
                             };

        /// <summary>
        /// Day zero for the 16-bit purchase-day field. Changing it shifts the dates of every
        /// existing key.
        /// </summary>
        static DateTime mg_start = new DateTime(2006, 1, 1, 0, 0, 0);
        static string mg_dictionaryString = "ABCDEFHJKLMNPQRTUVWXYZ0123456789";
        #endregion

        #region Member Variables

        int m_purchaseID;
        Product m_product = Product.SlimKeys;
        DateTime m_purchaseDate = DateTime.MinValue;
        string m_salt = string.Empty;
        string m_formattedString = string.Empty;

        #endregion

        #region Construction

        private LicenseKey()
        {
        }

        /// <summary>
        /// Initializes a new licenseKey based on a string version .
        /// </summary>
        public LicenseKey(string licenseKey, string salt)
        {
            if (licenseKey == null) throw new ArgumentNullException("licenseKey");
            // Keys shorter than 3 characters still fail later, in Substring, when the prefix is
            // read.
            if (licenseKey.Length == 0) throw new ArgumentException("The license key cannot be empty.", "licenseKey");
            if (salt == null) throw new ArgumentNullException("salt");
            if (salt.Length == 0) throw new ArgumentException("The salt cannot be empty.", "salt");

            m_formattedString = licenseKey;
            m_salt = salt;

            // Validate the license key.
            this.UpdateInformation();
        }

        /// <summary>
        /// Initializes a new license key.
        /// </summary>
        public LicenseKey(Product product, int purchaseID, DateTime purchaseDate, string salt)
        {
            // Product must fit in 4 bits, and Prefix needs a case for it.
            if (!Enum.IsDefined(typeof(Product), product)) throw new ArgumentException("Unknown product.", "product");
            // Only the low 3 bytes of the ID are stored. IDs above 16777215 do not come back
            // unchanged.
            if (purchaseID < 1) throw new ArgumentException("Invalid purchase ID.", "purchaseID");
            if (purchaseDate.Year < 2006) throw new ArgumentException("Invalid purchase date.", "purchaseDate");
            if (salt == null) throw new ArgumentNullException("salt");
            // This constructor requires at least 8 salt characters, while parsing only requires a
            // non-empty salt.
            if (salt.Length < 8) throw new ArgumentException("The salt is to small.", "salt");

            m_product = product;
            m_purchaseID = purchaseID;
            m_purchaseDate = purchaseDate;
            m_salt = salt;
            this.UpdateFormattedString();
        }

        #endregion

        #region Properties Methods

        /// <summary>
        /// Gets the blinded version of the license key.
        /// </summary>
        public string FormattedLicense
        {
            get { return m_formattedString; }
        }

        /// <summary>
        /// Returns the product encapsulated in this key.
        /// </summary>
        public Product Product
        {
            get { return m_product; }
        }

        /// <summary>
        /// Gets the purchase date.
        /// </summary>
        public DateTime PurchaseDate
        {
            get { return m_purchaseDate; }
        }

        /// <summary>
        /// Gets the purchase ID.
        /// </summary>
        public int PurchaseID
        {
            get { return m_purchaseID; }
        }

        #endregion

        #region ToString Overload

        /// <summary>
        /// Returns a string representing this license.
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "License: {0}\nProduct: {1}\nPurchase ID: {2}\nPurchase date: {3}",
                m_formattedString,
                m_product,
                m_purchaseID,
                m_purchaseDate);
        }

        #endregion

        #region Private Methods

        private void UpdateFormattedString()
        {
            // 1) bufLicense will be used to piece together the options in temporary form.
            byte[] bufLicense = new byte[10];

            // 2) Here we fill our license buffer with random bytes, so that the license key
            //    is randomized every time we regenerate it.
            mg_random.GetNonZeroBytes(bufLicense);

            // 3) Ok now we need to work with the purchase ID.
            // Break the id down so that we can hide it in the random byte array.
            byte[] bufId = BitConverter.GetBytes(m_purchaseID);

            // Each ID byte is split into two nibbles. The low nibble replaces the low nibble of
            // one buffer byte and the high nibble replaces the high nibble of another. The other
            // nibbles stay random, so the same data yields a different key each time.
            bufLicense[3] &= 0xf0;
            bufLicense[1] &= 0x0f;
            bufLicense[3] |= (byte)(bufId[0] & 0x0f);
            bufLicense[1] |= (byte)(bufId[0] & 0xf0);

            bufLicense[7] &= 0xf0;
            bufLicense[0] &= 0x0f;
            bufLicense[7] |= (byte)(bufId[1] & 0x0f);
            bufLicense[0] |= (byte)(bufId[1] & 0xf0);

            bufLicense[6] &= 0xf0;
            bufLicense[8] &= 0x0f;
            bufLicense[6] |= (byte)(bufId[2] & 0x0f);
            bufLicense[8] |= (byte)(bufId[2] & 0xf0);

            // 4) Ok now it's time to work with the time stamp.
            // 4a) For our purposes this is to be a unit with a 16 bit range, which 
            //     represents one day intervals.
            long days = (m_purchaseDate.Ticks - mg_start.Ticks) / 10000000 / 86400;

            // 4b) Is the date going to be too far in the future? If so, throw an exception.
            if ((days >> 16) != 0)
            {
                throw new ApplicationException("Invalid purchase date.");
            }

            bufId = BitConverter.GetBytes((ushort)days);

            bufLicense[9] &= 0xf0;
            bufLicense[9] |= (byte)(bufId[0] & 0x0f);
            bufLicense[2] &= 0x0f;
            bufLicense[2] |= (byte)(bufId[0] & 0xf0);

            bufLicense[4] &= 0xf0;
            bufLicense[4] |= (byte)(bufId[1] & 0x0f);
            bufLicense[5] &= 0x0f;
            bufLicense[5] |= (byte)(bufId[1] & 0xf0);

            // 5) We still however have quite a bit of free bits, let's not waste them. Let's use 4
            // bits to represent the product.
            byte product = (byte)m_product;

            // Product occupies the high nibble of byte 9, next to the low date nibble. For
            // example, 8 becomes 0x80.
            bufLicense[9] &= 0x0f;
            bufLicense[9] |= (byte)(product << 4);

            // 6) Finally lets add a checksum.
            byte checksum = 0x5c;
            // The checksum nibbles are zeroed before the XOR so they do not feed into their own
            // value. This must run after every other field has been written.
            bufLicense[1] &= 0xf0;
            bufLicense[3] &= 0x0f;
            foreach (byte b in bufLicense)
            {
                checksum ^= b;
            }
            // The low checksum nibble goes beside the ID nibble in byte 1, and the high one beside
            // the ID nibble in byte 3.
            bufLicense[1] |= (byte)(checksum & 0x0f);
            bufLicense[3] |= (byte)(checksum & 0xf0);

            // 7) Now we convert the license key to a string. Piece it all together.
            m_formattedString = Prefix(m_product) + ConvertToString(bufLicense, new int[] { 2, 5 });
        }

        /// <summary>
        /// Returns the relevant prefix for a product.
        /// </summary>
        static string Prefix(Product product)
        {
            switch (product)
            {
                case Product.DutchTab:
                    return "DT1";
                case Product.SlimKeys:
                    return "SK1";
                default:
                    // Decoding compares against this, so an unknown product never matches a real
                    // prefix.
                    return "???";
            }
        }

        /// <summary>
        /// Converts incoming, unprocessed data into options that this object will represent.
        /// </summary>
        private void UpdateInformation()
        {
            // 1) Let's validate the access code. 
            // 1a) Pull off the product signature
            string prefix = m_formattedString.Substring(0, 3).ToUpper();

            // 1b) Extract the remained of the license, and turn it into bytes
            byte[] license = ConvertToBytes(m_formattedString.Substring(3));

            // 3) Figure out the product.
            m_product = (Product)(license[9] >> 4);

            // 3b) Make sure the product matches the prefix, else the client has tried something funky.
            if (Prefix(m_product) != prefix)
            {
                // 3b.i) This exception just indicates user tampering.
                throw new ApplicationException("Mismatched product number and prefix."); ;
            }

            // 5) Work out the date.
            byte[] temp = new byte[2];
            temp[0] = (byte)((license[9] & 0x0f) | (license[2] & 0xf0));
            temp[1] = (byte)((license[4] & 0x0f) | (license[5] & 0xf0));
            // Reverses the day split, so the date always has a zero time of day.
            m_purchaseDate = new DateTime(BitConverter.ToUInt16(temp, 0) * 10000000L * 86400 + mg_start.Ticks);

            // 6) Finally, the purchase ID.
            temp = new byte[4];
            temp[0] = (byte)((license[3] & 0x0f) | (license[1] & 0xf0));
            temp[1] = (byte)((license[7] & 0x0f) | (license[0] & 0xf0));
            temp[2] = (byte)((license[6] & 0x0f) | (license[8] & 0xf0));
            // The top byte stays zero, so the decoded ID is never negative.
            m_purchaseID = BitConverter.ToInt32(temp, 0);

            // 2) Begin checksum calculation.
            byte expectedChecksum = (byte)((license[1] & 0x0f) + (license[3] & 0xf0));
            // These masks clear only the checksum nibbles. The ID nibbles in the same bytes
            // already took part in the XOR during encoding, so they must stay.
            license[1] &= 0xf0;
            license[3] &= 0x0f;
            byte checksum = 0x5c;
            foreach (byte b in license)
            {
                checksum ^= b;
            }
            // The fields are already set when this throws, but the failing constructor returns no
            // object.
            if (checksum != expectedChecksum)
            {
                throw new ApplicationException("Invalid license key.");
            }
        }
        #endregion


        #region Static Methods
        /// <summary>
        /// Converts a string written in our custom encoding into a unescaped array of bytes.
        /// </summary>
        static byte[] ConvertToBytes(string license)
        {
            // Normalize the license to upper case.
            license = license.ToUpper();

            // Apply the next step.
            List<byte> bytes = new List<byte>();
            // Packs 5 bits per character, least significant first, and emits a byte each time 8
            // bits have built up. Bits left over at the end are dropped.
            int b = 0;
            int numShifted = 0;
            foreach (char c in license)
            {
                int index = LicenseKey.mg_dictionaryString.IndexOf(char.ToUpper(c));
                if (index != -1)
                {
                    b |= index << numShifted;
                    numShifted += 5;
                    if (numShifted >= 8)
                    {
                        bytes.Add((byte)(b & 0xff));
                        b >>= 8;
                        numShifted -= 8;
                    }
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Converts a array of bytes into a string, encoding it in a way
        /// that's suitable for manual human input. Optionally formats it into groups of characters (i.e. XXXXX-YYY-ZZZ)
        /// </summary>
        static string ConvertToString(byte[] values, int[] groups)
        {
            // An empty group list means no dashes.
            if (groups != null && groups.Length == 0) groups = null;
            // ok, the final phase is where we try to do the bit manipulation on a big integer
            StringBuilder str = new StringBuilder(values.Length * 2);
            int groupCount = 0, grpIndex = 0;
            int b = 0;
            int numShifted = 0;
            foreach (byte val in values)
            {
                // Add the byte to our current accumulator.
                b |= val << numShifted;
                numShifted += 8;

                // Attempt to emit as many characters as we can
                while (numShifted >= 5)
                {
                    if (groups != null)
                    {
                        // A dash goes before the character that would overflow the current group.
                        // Once the last group size is reached, it keeps repeating.
                        if (groupCount == groups[grpIndex])
                        {
                            str.Append('-');
                            groupCount = 0;
                            if (grpIndex + 1 < groups.Length) grpIndex++;
                        }
                        groupCount++;
                    }
                    str.Append(mg_dictionary[(b & 0x1f)]);
                    b >>= 5;
                    numShifted -= 5;
                }
            }

            // Emit any remaining byte.
            if (numShifted > 0)
            {
                if (groups != null)
                {
                    if (groupCount == groups[grpIndex])
                    {
                        str.Append('-');
                        groupCount = 0;
                        if (grpIndex + 1 < groups.Length) grpIndex++;
                    }
                    groupCount++;
                }
                str.Append(mg_dictionary[(b & 0x1f)]);
            }

            // Return our string
            return str.ToString();
        }
        #endregion
    }
}
