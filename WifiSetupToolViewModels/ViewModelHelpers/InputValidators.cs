/*
 * Checks wireless key text for the two key kinds handled here. Each validator first classifies the
 * string into Format: 2 when every character is a hex digit, 0 when the string has any other
 * character. The private length checker then applies the length rule for that format. Every
 * accepted key must also be printable ASCII. Format is left set after each call and is shared by
 * both validators, so the checkers depend on the validator running first.
 */
using System.Text.RegularExpressions;

namespace Jalrovik.CSharp.Common.ViewModelHelpers
{
    public class InputValidators
    {
        
        /// <summary>
        /// Hex digits are a subset of printable ASCII, and both patterns accept the empty string.
        /// The empty string therefore classifies as hex, then fails every length rule.
        /// </summary>
        private static readonly Regex ASCIIChecker = new Regex(@"^[\x20-\x7E]*$");
        private static readonly Regex HEXChecker = new Regex(@"^[A-Fa-f0-9]*$");

        private int format;

        public int Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        /// <summary>
        /// Format 0 accepts the first pair of lengths, format 1 the second pair, and any other
        /// format accepts all four.
        /// </summary>
        private int[] validLength = { 5, 13, 10, 26 };
        private int minLength = 8;
        private int maxLength = 63;

        private bool IsMatchASCII(string s)
        {
            return ASCIIChecker.Match(s).Success;
        }

        private bool IsMatchHEX(string s)
        {
            return HEXChecker.Match(s).Success;
        }

        private bool WEPKeyLengthChecker(string s)
        {
            bool isValid;

            if (this.Format == 0)
            {
                // A non-hex key must be 5 or 13 characters. An all-hex key such as "1A2B3" reaches
                // the last branch, where any of the four lengths passes.
                isValid = s.Length == this.validLength[0] || s.Length == this.validLength[1] ? true : false;
            }
            else if (this.Format == 1)
            {
                isValid = s.Length == this.validLength[2] || s.Length == this.validLength[3] ? true : false;
            }
            else
            {
                isValid = s.Length == this.validLength[0] ||
                              s.Length == this.validLength[1] ||
                              s.Length == this.validLength[2] ||
                              s.Length == this.validLength[3] ? true : false;
            }

            return isValid;
        }

        private bool PresharedKeyLengthChecker(string s)
        {
            bool isValid;

            if (this.Format == 0)
            {
                // A non-hex key needs 8 to 63 characters. An all-hex key goes to the last branch
                // and may have 8 to 64, so 64 hex digits pass but 64 non-hex characters do not.
                isValid = s.Length >= this.minLength && s.Length <= this.maxLength ? true : false;
            }
            else if (this.Format == 1)
            {
                isValid = s.Length == 64 ? true : false;
            }
            else
            {
                isValid = s.Length >= this.minLength && s.Length <= 64 ? true : false;
            }

            return isValid;
        }

        public bool WEPValidator(string s)
        {
            // Any all-hex string matches the ASCII pattern too, so it lands in format 2. "hello"
            // contains non-hex letters and gets format 0.
            if (this.IsMatchASCII(s) && this.IsMatchHEX(s))
            {
                this.Format = 2;
            }
            else if (this.IsMatchHEX(s))
            {
                this.Format = 1;
            }
            else
            {
                this.Format = 0;
            }

            // Both conditions are needed: the ASCII check rejects control or non-ASCII characters,
            // which format 0 alone would not exclude.
            return (this.IsMatchASCII(s) && this.WEPKeyLengthChecker(s));
        }

        public bool PresharedKeyValidator(string s)
        {
            if (this.IsMatchASCII(s) && this.IsMatchHEX(s))
            {
                this.Format = 2;
            }
            else if (this.IsMatchHEX(s))
            {
                this.Format = 1;
            }
            else
            {
                this.Format = 0;
            }

            return (this.IsMatchASCII(s) && PresharedKeyLengthChecker(s));
        }
   }
}
