/*
 * Both methods regroup a bank account number as 3-1-5-rest with dashes: the first by splitting the
 * string with a regex, the second by reading the digits as a number.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Dallanix.Data.Extensions
{
    public static class BankExtensions
    {
        public static string FormatBankAccount(this string BankAccountNumber, int BankId)
        {
            string accountNumber = string.Empty;
            // One "." per character past the ninth, so "1234567890" becomes "123-4-56789-0";
            // strings under nine characters don't match and come back unchanged.
            for (var i = 0; i < BankAccountNumber.Length - 9; i++)
            {
                accountNumber += ".";
            }
            string maskedAccount = Regex.Replace(BankAccountNumber,
            @"^(...)(.)(.....)(" + accountNumber + @")$",
            "$1-$2-$3-$4");
            return maskedAccount;
        }

        public static string ToFormatBankAccountNumber(this string accountNumber)
        {
            accountNumber = accountNumber ?? "-";
            string concatenated = accountNumber.Replace("-", string.Empty);

            int lengthNumber = concatenated.Count();

            // Inputs with fewer than ten characters or any non-digit come back unchanged, with
            // null as "-".
            if (lengthNumber < 10 || lengthNumber >= 10 && concatenated.All(char.IsDigit) == false)
            { return accountNumber; }

            string dummy = string.Empty;
            for (var i = 0; i < lengthNumber - 9; i++)
            {
                dummy += "#";
            }
            // One "#" per digit past the ninth; "1234567891" gives "123-4-56789-1", and more than
            // 19 digits overflow long and throw.
            return string.Format(@"{0:000-0-00000-" + dummy + "}", long.Parse(concatenated));

        }
    }
}
