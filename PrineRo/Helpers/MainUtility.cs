/*
 * Static helpers for a payments app. They spell numbers out as words in three separate schemes,
 * parse and format amounts, dates and fixed-width balance records, and build the JSON credential
 * list for a library call. They also check whether the app is ready to open that library, and
 * encrypt or decrypt JSON through a platform service. Most methods stand alone, and the word
 * converters recurse into themselves or into a private helper. The shared state lives outside the
 * class: ObvaTro.FinUPIData values and flags, secure storage keys, and the ITelePhoney and
 * IUpiCrypto services resolved through DependencyService.
 */
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Android.Icu.Text;
using Newtonsoft.Json;
using System.Text.RegularExpressions;
using PrineRo.Interface;
using Xamarin.Forms;
using Plugin.SecureStorage;

namespace PrineRo.Helpers
{
    /// <summary>
    /// Holds no instance state. Every member is static, so callers use MainUtility.Method(...)
    /// directly.
    /// </summary>
    public class MainUtility
    {
        /// <summary>
        /// Indexed by the tens digit. Index 0 is empty so that a zero tens digit adds nothing, and
        /// every entry starts with a space so that plain concatenation yields separate words.
        /// </summary>
        static string[] tensNames = {
              "",
              " ten",
              " twenty",
              " thirty",
              " forty",
              " fifty",
              " sixty",
              " seventy",
              " eighty",
              " ninety"
       };

        /// <summary>
        /// Covers 0 to 19 because those words do not follow the tens-plus-units pattern. Index 0 is
        /// empty so that a zero group or a zero unit adds no text.
        /// </summary>
        static String[] numNames = { "",
                                " one",
                                " two",
                                " three",
                                " four",
                                " five",
                                " six",
                                " seven",
                                " eight",
                                " nine",
                                " ten",
                                " eleven",
                                " twelve",
                                " thirteen",
                                " fourteen",
                                " fifteen",
                                " sixteen",
                                " seventeen",
                                " eighteen",
                                " nineteen" };

        /// <summary>
        /// Expects 0 to 999 and returns text with a leading space, or "" for 0. Example 345: 45 is
        /// 20 or more, so it takes " five", then number becomes 34 and tensNames[4] gives " forty",
        /// then number becomes 3, which gives " three hundred forty five".
        /// </summary>
        static String convertLessThanOneThousand(int number)
        {
            String soFar;

            // The last two digits decide between the single-word teen table and a tens-plus-units
            // pair.
            if (number % 100 < 20)
            {
                soFar = numNames[number % 100];
                number /= 100;
            }
            else {
                soFar = numNames[number % 10];
                number /= 10;

                soFar = tensNames[number % 10] + soFar;
                number /= 10;
            }
            // The remaining hundreds digit is 0, so no " hundred" part is added.
            if (number == 0) return soFar;
            return numNames[number] + " hundred" + soFar;
        }


        /// <summary>
        /// Pads the number to twelve digits and splits it into four groups of three, each converted
        /// separately and followed by its scale word. Example 1234567 becomes "000001234567", which
        /// gives billions 0, millions 1, thousands 234 and a final group of 567, producing "one
        /// million two hundred thirty four thousand five hundred sixty seven".
        /// </summary>
        public static string convert(long number)
        {
            // 0 to 999 999 999 999
            if (number == 0)
            {
                return "zero";
            }

            String snumber = number.ToString();

            // pad with "0"
            String mask = "000000000000";
            // The Android ICU DecimalFormat with twelve zeros zero-pads to at least twelve digits,
            // so the fixed Substring offsets below line up for inputs up to the stated maximum.
            DecimalFormat df = new DecimalFormat(mask);
            snumber = df.Format(number);

            // XXXnnnnnnnnn 
            int billions = Convert.ToInt32(snumber.Substring(0, 3));
            // nnnXXXnnnnnn
            int millions = Convert.ToInt32(snumber.Substring(3, 3));
            // nnnnnnXXXnnn
            int hundredThousands = Convert.ToInt32(snumber.Substring(6, 3));
            // nnnnnnnnnXXX
            int thousands = Convert.ToInt32(snumber.Substring(9, 3));

            String tradBillions;
            // A zero group yields "" so that no stray scale word appears. Every nonzero group gets
            // " billion " after its words.
            switch (billions)
            {
                case 0:
                    tradBillions = "";
                    break;
                case 1:
                    tradBillions = convertLessThanOneThousand(billions)
                    + " billion ";
                    break;
                default:
                    tradBillions = convertLessThanOneThousand(billions)
                    + " billion ";
                    break;
            }

            String result = tradBillions;

            String tradMillions;
            switch (millions)
            {
                case 0:
                    tradMillions = "";
                    break;
                case 1:
                    tradMillions = convertLessThanOneThousand(millions)
                    + " million ";
                    break;
                default:
                    tradMillions = convertLessThanOneThousand(millions)
                    + " million ";
                    break;
            }
            result = result + tradMillions;

            String tradHundredThousands;
            switch (hundredThousands)
            {
                case 0:
                    tradHundredThousands = "";
                    break;
                case 1:
                    // The value 1 uses a literal without the leading space that
                    // convertLessThanOneThousand would add. Leading spaces are stripped at the end
                    // anyway.
                    tradHundredThousands = "one thousand ";
                    break;
                default:
                    tradHundredThousands = convertLessThanOneThousand(hundredThousands)
                    + " thousand ";
                    break;
            }
            result = result + tradHundredThousands;

            String tradThousand;
            // The lowest group is always converted. A zero here adds "", so 5000 ends as "five
            // thousand ".
            tradThousand = convertLessThanOneThousand(thousands);
            result = result + tradThousand;

            // remove extra spaces!
            result = Regex.Replace(result, "^\\s+", "");
            // The previous line strips leading whitespace, and this one collapses runs of two or
            // more spaces that sit between word characters. A trailing space, such as after
            // "thousand " for 5000, remains, because \b needs a word character on the right.
            return Regex.Replace(result, "\\b\\s{2,}\\b", " ");
        }

        /// <summary>
        /// Returns the connectivity plugin's IsConnected flag unchanged.
        /// </summary>
        public static bool IsNetworkOK()
        {
            bool isNetwork = false;
            if (CrossConnectivity.Current.IsConnected)
            {
                isNetwork = true;
            }
            return isNetwork;
        }

        /// <summary>
        /// Builds an identifier from three parts. It takes the bank short name plus the first 14
        /// hex characters of a dash-free GUID, cuts that to 17 characters, and then appends an
        /// 18-character local timestamp. A short name of 3 characters gives exactly 17 before the
        /// cut. A longer name crowds out GUID characters. A name under 3 characters makes
        /// Substring(0,17) throw ArgumentOutOfRangeException.
        /// </summary>
        public static string GenerateUUID()
        {
            string isoCode = ObvaTro.FinUPIData.BankShortName + System.Guid.NewGuid().ToString().Replace("-", "").Substring(0, 14);
            isoCode = isoCode.Substring(0,17);
            string dtstampSred = System.DateTime.Now.ToString("yyyyMMddHHmmssffff");
            string strCode = isoCode + dtstampSred;
            return strCode;
        }

        /// <summary>
        /// Encodes the string's UTF-8 bytes as Base64. A null argument throws.
        /// </summary>
        public static string ConvertToBase64(string data)
        {
            var result = Convert.ToBase64String(Encoding.UTF8.GetBytes(data));
            return result;
        }

        /// <summary>
        /// Reverses ConvertToBase64 by decoding the Base64 and reading the bytes as UTF-8. Input
        /// that is not valid Base64 throws FormatException to the caller.
        /// </summary>
        public static string ConvertFromBase64(string data)
        {
            var result = Encoding.UTF8.GetString(
                    System.Convert.FromBase64String(data),
                    0,
                    System.Convert.FromBase64String(data).Length
            );

            return result;
        }

        /// <summary>
        /// Requires an exact match to format under the invariant culture. Any failure, null input
        /// included, returns the default DateTime, which equals DateTime.MinValue, so callers must
        /// treat that value as "unparsed".
        /// </summary>
        public static DateTime ParseDateTime(string date, string format)
        {
            try
            {
                var dt = DateTime.ParseExact(date, format, System.Globalization.CultureInfo.InvariantCulture); 
                return dt;
            }
            catch (Exception ex)
            {
                return new DateTime();
            }
        }

        /// <summary>
        /// Parses with the same exact-format rules and keeps only the time of day, discarding any
        /// date part.
        /// </summary>
        public static TimeSpan ParseTime(string time, string format)
        {
            try
            {
                var atime = DateTime.ParseExact(time, format, System.Globalization.CultureInfo.InvariantCulture);
                return atime.TimeOfDay;
            }
            catch (Exception e)
            {
                return new TimeSpan(06, 00, 00); // show 6 am on failure
            }
        }

        /// <summary>
        /// Input under 20 characters is shown as a plain available balance. Otherwise it is read as
        /// two 20-character records: 2 characters of account type, a 2-character balance kind, a
        /// 3-character currency code, a 1-character sign, 10 digits of whole amount and 2 digits
        /// shown after the point. Example record "1002356C000001234567" gives "Available Balance:
        /// Rs. 12345.67". Codes that are not mapped pass through as raw text.
        /// </summary>
        public static string convertBalance(string val2)
        {

            if (val2.Length < 20)
            {
                return "Available Balance: Rs." + val2;
            }
            // A length of exactly 20 is doubled, so the second record repeats the first. Lengths
            // 21 to 39 leave too few characters for the second Substring, which then throws.
            if (val2.Length <= 20)
            {
                val2 = val2 + val2;
            }
            string val = val2.Substring(0, 20);
            string val1 = val2.Substring(20, 20);
            string acctype1 = val.Substring(0, 2);
            string bitmp1 = val.Substring(2, 2);
            string currName1 = val.Substring(4, 3);
            string balSymnol1 = val.Substring(7, 1);
            string balStr1 = val.Substring(8, 10);
            string error1 = val.Substring(18, 2);

            string acctype2 = val1.Substring(0, 2);
            string bitmp2 = val1.Substring(2, 2);
            string currName2 = val1.Substring(4, 3);
            string balSymnol2 = val1.Substring(7, 1);
            string balStr2 = val1.Substring(8, 10);
            string error2 = val1.Substring(18, 2);

            if (acctype1.Equals("10"))
                acctype1 = "Savings";
            if (bitmp1.Equals("01"))
                bitmp1 = "Ledger Balance";
            else if (bitmp1.Equals("02"))
                bitmp1 = "Available Balance";
            if (currName1.Equals("356"))
                currName1 = " Rs.";
            if (balSymnol1.Equals("C"))
                balSymnol1 = "";
            else if (balSymnol1.Equals("D"))
                balSymnol1 = "-";

            if (acctype2.Equals("10"))
                acctype2 = "Savings";
            if (bitmp2.Equals("01"))
                bitmp2 = "Ledger Balance";
            else if (bitmp2.Equals("02"))
                bitmp2 = "Available Balance";
            if (currName2.Equals("356"))
                currName2 = " Rs.";
            if (balSymnol2.Equals("C"))
                balSymnol2 = "";
            else if (balSymnol2.Equals("D"))
                balSymnol2 = "-";


            // The 10-digit field is parsed as an Int32, so leading zeros vanish. A value above
            // 2147483647 throws OverflowException, and a non-digit field throws FormatException.
            int intbalStr1 = Convert.ToInt32(balStr1);
            int intbalStr2 = Convert.ToInt32(balStr2);

            // The last two characters become the decimals as text, while the parsed integer
            // supplies the whole part.
            String formbalStr1 = bitmp1 + ":" + currName1 + " " + balSymnol1 + intbalStr1.ToString() + "." + error1;
            String formbalStr2 = bitmp2 + ":" + currName2 + " " + balSymnol2 + intbalStr2.ToString() + "." + error2;
            return formbalStr1 + ";" + formbalStr2;
        }

        /// <summary>
        /// Picks credential entries from the server list according to the call type and returns
        /// them serialized as JSON. Each lookup takes the last entry with the matching subType. The
        /// BALCALL and CHANGEPIN branches require an MPIN entry, because a missing one makes the
        /// property access throw NullReferenceException. Any other call type that is not
        /// registration adds MPIN only when it is present, otherwise it leaves an empty list.
        /// </summary>
        public static string createLibCtredAllowed(List<Model.PublicService.Response.CredsAllowed> credValue, string libcalltype, DataService.PyaInfoData _payInfo)
        {
            var remark = new DataService.LibcredAllowedmain();
            var obj2 = new List<DataService.LibCredAllowed>();
            if (libcalltype == ObvaTro.FinUPIData.BALCALL)
            {
                var mpinVal = credValue.LastOrDefault(x => x.subType == "MPIN");
                obj2.Add(new DataService.LibCredAllowed { dLength = mpinVal.dLength, dType = "NUM", subtype = mpinVal.subType, type = mpinVal.type });
                remark.CredAllowed = obj2;
            }
            else if (libcalltype == ObvaTro.FinUPIData.CHANGEPIN)
            {
                // For a PIN change the same MPIN entry is emitted twice, once as itself and once
                // relabelled "NMPIN" with the same length and type.
                var mpinVal = credValue.LastOrDefault(x => x.subType == "MPIN");
                obj2.Add(new DataService.LibCredAllowed { dLength = mpinVal.dLength, dType = "NUM", subtype = mpinVal.subType, type = mpinVal.type });
                var newpin = credValue.LastOrDefault(x => x.subType == "MPIN");
                obj2.Add(new DataService.LibCredAllowed { dLength = newpin.dLength, dType = "NUM", subtype = "NMPIN", type = newpin.type });
                remark.CredAllowed = obj2;
            }
            else if (libcalltype == ObvaTro.FinUPIData.MOBREG || libcalltype == ObvaTro.FinUPIData.GENUPI)
            {
                string AccNum_Selected = _payInfo.accNum;
                string RegFormat="";
                // The registration format comes from the stored account matching the selected
                // masked number, or from FinUPIData.RegFormat when adding a bank. With neither
                // module type it stays "" and falls to the default branch. An account that is not
                // found leaves null, and RegFormat.ToString() then throws.
                if (ObvaTro.FinUPIData.ModuleTypeData == "GeneratePinData")
                {
                    RegFormat = (ViewModel.DBAccountDetails.bddatamain_withalt
                                     .Where(x => x.MaskedAccountNumber == AccNum_Selected
                                ).Select(x => x.MobRegFormat).FirstOrDefault());
                }
                else if (ObvaTro.FinUPIData.ModuleTypeData == "AddBank")
                {
                    RegFormat = ObvaTro.FinUPIData.RegFormat;
                }
                switch (RegFormat.ToString())
                {
                    // FORMAT1 sends an OTP and an MPIN. Only this OTP keeps the server's dType,
                    // while every other entry forces "NUM".
                    case "FORMAT1":
                        var otpVal = credValue.LastOrDefault(x => x.subType == "SMS");
                        if (otpVal != null)
                        { 
                            obj2.Add(new DataService.LibCredAllowed { dLength = otpVal.dLength, dType = otpVal.dType, subtype = otpVal.subType, type = otpVal.type });
                        }
                        else
                        {
                            // When the server lists no SMS entry, the OTP falls back to a
                            // six-digit numeric SMS OTP.
                            obj2.Add(new DataService.LibCredAllowed { dLength = "6", dType = "NUM", subtype = "SMS", type = "OTP" });
                        }
                        var mpin = credValue.LastOrDefault(x => x.subType == "MPIN");
                        if (mpin != null)
                        {
                            obj2.Add(new DataService.LibCredAllowed { dLength = mpin.dLength, dType = "NUM", subtype = mpin.subType, type = mpin.type });
                        }
                        break;
                    // Any other format sends an OTP, then ATMPIN if present, then MPIN if present,
                    // in that order.
                    default:
                        var otpVal1 = credValue.LastOrDefault(x => x.subType == "SMS");
                        if (otpVal1 != null)
                        {
                            obj2.Add(new DataService.LibCredAllowed { dLength = otpVal1.dLength, dType = "NUM", subtype = otpVal1.subType, type = otpVal1.type });
                        }
                        else
                        {
                            obj2.Add(new DataService.LibCredAllowed { dLength = "6", dType = "NUM", subtype = "SMS", type = "OTP" });
                        }
                        var atmpin = credValue.LastOrDefault(x => x.subType == "ATMPIN");
                        if (atmpin != null)
                        {
                            obj2.Add(new DataService.LibCredAllowed { dLength = atmpin.dLength, dType = "NUM", subtype = atmpin.subType, type = atmpin.type });
                        }
                        var mpin1 = credValue.LastOrDefault(x => x.subType == "MPIN");
                        if (mpin1 != null)
                        {
                            obj2.Add(new DataService.LibCredAllowed { dLength = mpin1.dLength, dType = "NUM", subtype = mpin1.subType, type = mpin1.type });
                        }
                        break;
                }
                remark.CredAllowed = obj2;
            }
            else
            {
                var mpinVal = credValue.LastOrDefault(x => x.subType == "MPIN");
                if (mpinVal != null)
                {
                    obj2.Add(new DataService.LibCredAllowed { dLength = mpinVal.dLength, dType = "NUM", subtype = mpinVal.subType, type = mpinVal.type });
                }
                remark.CredAllowed = obj2;
            }
            string strjson = JsonConvert.SerializeObject(remark).ToString();
            return strjson;
        }


        /// <summary>
        /// Splits n.ToString() at '.' and converts the whole and fractional parts separately with
        /// NumWords, joining them with currency words. Example 12.5 gives "12" and "5", padded to
        /// "50", so the result is "twelve Rupies and fifty  Paisa ". A whole number has no second
        /// element, so the IndexOutOfRangeException is caught and intPart is n while decPart stays
        /// 0.
        /// </summary>
        public static String NumWordsWrapper(double n)
        {

            string[] splitStr;
            string Rupee = "";
            double intPart;
            double decPart = 0;

            if (n == 0) return "zero";

            try
            {
                splitStr = n.ToString().Split('.');
                intPart = double.Parse(splitStr[0]);
                // The fraction is padded only on the right and never truncated. So .5 counts as
                // 50, and 1.234 has a decPart of 234.
                decPart = double.Parse(splitStr[1].PadRight(2, '0'));
            }
            catch
            {
                intPart = n;
            }

            Rupee = NumWords(intPart);

            if (decPart > 0)
            {
                // An integer part of 0 gives "" from NumWords, so 0.5 yields only "fifty  Paisa "
                // with no joining words.
                if (Rupee != "")  
                    Rupee = Rupee + " Rupies and ";
                // Fractions of 1 to 7 digits all append the same text. A longer fraction appends
                // nothing.
                switch (decPart.ToString().Length)
                {
                    case 1:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                    case 2:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                    case 3:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                    case 4:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                    case 5:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                    case 6:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                    case 7:
                        Rupee = Rupee + NumWords(decPart) + "  Paisa ";
                        break;
                }
            }
            return Rupee;
        }

        /// <summary>
        /// Converts recursively: scale groups from the largest power of a thousand down to
        /// millions, then thousands, hundreds, tens and units. It returns "" for 0, which
        /// NumWordsWrapper relies on for a zero integer part. A negative value gets "negative " and
        /// is then negated.
        /// </summary>
        private static String NumWords(double n)
        {
            string[] numbersArr = new string[] { "one", "two", "three", "four", "five", "six", "seven", "eight", "nine", "ten", "eleven", "twelve", "thirteen", "fourteen", "fifteen", "sixteen", "seventeen", "eighteen", "nineteen" };
            string[] tensArr = new string[] { "twenty", "thirty", "fourty", "fifty", "sixty", "seventy", "eighty", "ninty" };
            string[] suffixes = new string[] { "thousand" ,"million",
                                               "billion",
                                               "trillion",
                                               "quadrillion",
                                               "quintillion",
                                               "sextillion",
                                               "septillion",
                                               "octillion",
                                               "nonillion",
                                               "decillion",
                                               "undecillion",
                                               "duodecillion",
                                               "tredecillion",
                                               "Quattuordecillion",
                                               "Quindecillion",
                                               "Sexdecillion",
                                               "Septdecillion",
                                               "Octodecillion",
                                               "Novemdecillion",
                                               "Vigintillion"
            };

            string words = "";
            bool tens = false;

            if (n < 0)
            {
                words += "negative ";
                n *= -1;
            }

            // i starts at 66 and stops above 3, so d runs from 10^66 down to 10^6, and
            // suffixes[i/3 - 1] maps i=6 to "million" and i=9 to "billion". Input must stay below
            // 10^66, because i=66 would index past the 21-entry suffix list and throw.
            for (int i = (suffixes.Length + 1) * 3; i > 3; i -= 3)
            {
                double d = Math.Pow(10, i);

                if (n >= d)
                {
                    // The quotient is spelled by recursion and the scale word is appended, with a
                    // trailing space only when a remainder follows. Example 2,500,000 gives "two
                    // million " here and leaves 500000 for the thousands step.
                    if (n % d > 0)
                        words = words + NumWords(Math.Floor(n / d)) + " " + suffixes[(i / 3) - 1] + " ";
                    else if (n % d == 0)
                        words = words + NumWords(Math.Floor(n / d)) + " " + suffixes[(i / 3) - 1];
                    n %= d;
                }
            }

            // With a remainder, ", " separates the thousands part. Example 1234 gives "one
            // thousand, " and leaves 234, which ends as "one thousand, two hundred thirty-four".
            if (n >= 1000)
            {
                if (n % 1000 > 0)
                    words = words + NumWords(Math.Floor(n / 1000)) + " thousand, ";
                else
                    words = words + NumWords(Math.Floor(n / 1000)) + " thousand";
                n %= 1000;
            }
            if (0 <= n && n <= 999)
            {
                if ((int)n / 100 > 0)
                {
                    words = words + NumWords(Math.Floor(n / 100)) + " hundred";
                    n %= 100;
                }
                // Only values 20 to 99 take a tens word. tensArr starts at twenty, hence the -2
                // offset, and teens fall through to the units step.
                if ((int)n / 10 > 1)
                {
                    if (words != "")
                        words += " ";
                    words += tensArr[(int)n / 10 - 2];
                    tens = true;
                    n %= 10;
                }

                if (n < 20 && n > 0)
                {
                    if (words != "" && tens == false)
                        words += " ";
                    // After a tens word the unit is joined with a hyphen instead of a space.
                    // numbersArr starts at "one", hence the index of n-1.
                    words += (tens == true) ? "-" + numbersArr[(int)n - 1] : numbersArr[(int)n - 1];
                    n -= Math.Floor(n);
                }
            }
            return words;
        }

        /// <summary>
        /// Uses uppercase words and divides by 100000, 1000 and 100 in turn, spelling each quotient
        /// recursively and inserting "AND" before a final remainder under 100 when anything
        /// precedes it. Example 123456 gives "ONE LAKES TWENTY THREE THOUSAND FOUR HUNDRED AND
        /// FIFTY SIX". A quotient of 100000 or more recurses again, since there is no larger unit.
        /// </summary>
        public static string ConvertNumbertoWords(long number)
        {
            if (number == 0)
                return "ZERO";

            // Math.Abs(long.MinValue) throws OverflowException, so that single value cannot be
            // converted.
            if (number < 0)
                return "minus " + ConvertNumbertoWords(Math.Abs(number));
            string strWord = "";
            if ((number / 100000) > 0)
            {

                strWord += ConvertNumbertoWords(number / 100000) + " LAKES ";
                number %= 100000;
            }
            if ((number / 1000) > 0)
            {

                strWord += ConvertNumbertoWords(number / 1000) + " THOUSAND ";
                number %= 1000;
            }
            if ((number / 100) > 0)
            {

                strWord += ConvertNumbertoWords(number / 100) + " HUNDRED ";
                number %= 100;
            }
            if (number > 0)
            {
                if (strWord != "")
                    strWord += "AND ";
                var UnitsMap = new[] { "ZERO", "ONE", "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE", "TEN", "ELEVEN", "TWELVE", "THIRTEEN", "FOURTEEN", "FIFTEEN", "SIXTEEN", "SEVENTEEN", "EIGHTEEN", "NINETEEN" };
                var TensMap = new[] { "ZERO", "TEN", "TWENTY", "THIRTY", "FORTY", "FIFTY", "SIXTY", "SEVENTY", "EIGHTY", "NINETY" };

                // Below 20 the units table is used directly. Otherwise a tens word is followed by
                // a unit only when the last digit is nonzero, so 40 gives "FORTY".
                if (number < 20)
                    strWord += UnitsMap[number];
                else
                {
                    strWord += TensMap[number / 10];
                    if ((number % 10) > 0)
                        strWord += " " + UnitsMap[number % 10];
                }
            }

            return strWord;
        }


        /// <summary>
        /// Chooses the labelled lines to show from the exact payment-mode text. Any other text
        /// returns null, and a null type throws NullReferenceException. The account branch reads
        /// the amntNo parameter for the account number.
        /// </summary>
        public static string displayMsg(string type, string virtID, string name, string aadhaarIin, string aadhar, string mobile, string ifsc, string iin, string mmid, string amntNo, string amnt)
        {
            string displayMsg = null;
            if (type.Equals("Virtual ID"))
            {
                displayMsg = "Virtual ID : " + virtID + System.Environment.NewLine + "Name : " + name + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals("By Account No/IFSC code"))
            {
                displayMsg = "Account No : " + amntNo + System.Environment.NewLine + "IFSC : " + ifsc + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals("By Mobile No/MMID"))
            {
                displayMsg = "Mobile No : " + mobile + System.Environment.NewLine + "MMID : " + mmid + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals("By Aadhaar No/IIN"))
            {
                displayMsg = "Aadhaar No: " + aadhaarIin + System.Environment.NewLine + "IIN : " + iin + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals("By Aadhaar No"))
            {
                displayMsg = "Aadhaar No : " + aadhar + System.Environment.NewLine + "Amount : " + amnt;
            }

            return displayMsg;
        }

        /// <summary>
        /// Uses the same layouts as displayMsg, keyed by the integer codes 0 to 4 in the same order
        /// as displayMsg's mode texts. Any other code returns null.
        /// </summary>
        public static string displayFavMsg(int type, string virtID, string name, string aadhaarIin, string aadhar, string mobile, string ifsc, string iin, string mmid, string amntNo, string amnt)
        {
            string displayMsg = null;
            if (type.Equals(0))
            {
                displayMsg = "Virtual ID : " + virtID + System.Environment.NewLine + "Name : " + name + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals(1))
            {
                displayMsg = "Account No : " + amntNo + System.Environment.NewLine + "IFSC : " + ifsc + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals(2))
            {
                displayMsg = "Mobile No : " + mobile + System.Environment.NewLine + "MMID : " + mmid + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals(3))
            {
                displayMsg = "Aadhaar No: " + aadhaarIin + System.Environment.NewLine + "IIN : " + iin + System.Environment.NewLine + "Amount : " + amnt;
            }
            else if (type.Equals(4))
            {
                displayMsg = "Aadhaar No : " + aadhar + System.Environment.NewLine + "Amount : " + amnt;
            }

            return displayMsg;
        }

        /// <summary>
        /// Parses the text as a double under the current culture and formats it with two decimals.
        /// Converting that to decimal keeps the scale, so "12.5" becomes "12.50". Any failure, null
        /// included, returns "".
        /// </summary>
        public static string PrepareAmount(string amount)
        {
            var returnAmount = "";
            try {
                returnAmount = Convert.ToDecimal(Convert.ToDouble(amount).ToString("0.00")).ToString();

            }
            catch (Exception e)
            {
                returnAmount = "";
            }
            return returnAmount;
        }

        /// <summary>
        /// Drops the first two characters before the same two-decimal normalisation, so "xx7" gives
        /// "7.00". Input shorter than two characters throws inside the try and returns "".
        /// </summary>
        public static string FormatAmount(string amount)
        {
            var returnAmount = "";
            try
            {
                amount = amount.Remove(0, 2);
                returnAmount = Convert.ToDecimal(Convert.ToDouble(amount).ToString("0.00")).ToString();

            }
            catch (Exception e)
            {
                returnAmount = "";
            }
            return returnAmount;
        }

        /// <summary>
        /// Applies the same two-decimal normalisation as PrepareAmount, with no prefix removed.
        /// </summary>
        public static string FormatAmountNew(string amount)
        {
            var returnAmount = "";
            try
            {
                
                returnAmount = Convert.ToDecimal(Convert.ToDouble(amount).ToString("0.00")).ToString();

            }
            catch (Exception e)
            {
                returnAmount = "";
            }
            return returnAmount;
        }

        /// <summary>
        /// With token auth enabled, the fifth colon-separated segment of the URL is swapped for the
        /// checksum. String.Replace changes every occurrence of that segment's text, not only the
        /// fifth position. A URL with fewer than five segments throws IndexOutOfRangeException.
        /// </summary>
        public static string PrepareUrlWithToken(string mainurl, string checksum)
        {
            string str = string.Empty;
            if (!ObvaTro.FinUPIData.IsTokenAuthEnable)
            {
                str = mainurl;
            }
            else
            {
                var vals = mainurl.Split(':');                
                str = mainurl.Replace(vals[4], checksum);
            }
            return str;
        }

        /// <summary>
        /// Returns true only when a SIM is present, the stored token and challenge are non-empty,
        /// and the stored registration flag parses as true. The SIM check runs before any storage
        /// lookup. A missing flag makes Convert.ToBoolean return false, and text other than "True"
        /// or "False" throws FormatException.
        /// </summary>
        public static bool IsReadyToOpenLib()
        {
            bool isValid = true;
            bool IsSimavail = DependencyService.Get<ITelePhoney>().CheckSimExists();
            if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIToken")))
            {
                isValid = false;
            }
            else if (string.IsNullOrEmpty(CrossSecureStorage.Current.GetValue("NPCIUPIChallenge")))
            {
                isValid = false;
            }
            else if (!Convert.ToBoolean(CrossSecureStorage.Current.GetValue("IsRegisteredCustomer")))
            {
                isValid = false;
            }
            else if (!IsSimavail)
            {
                isValid = false;
            }
            else
            {
                isValid = true;
            }

            return isValid;
        }
        /// <summary>
        /// Delegates to the platform IUpiCrypto implementation, passing the second argument as the
        /// decryption input alongside the ciphertext.
        /// </summary>
        public static string DecryptJsonValue(string encryptedrequest, string calculatedToekn)
        {
            var decryptatedValue = DependencyService.Get<IUpiCrypto>().Decrypt(encryptedrequest, calculatedToekn);
            return decryptatedValue;
        }

        /// <summary>
        /// With encryption disabled the request is returned unchanged. Otherwise the key given to
        /// Encrypt is the MD5 hash of the request joined with a constant string, so the key depends
        /// on each request's text.
        /// </summary>
        public static string EncryptJsonValue(string request, string calculatedToekn)
        {
            var responsetxt = string.Empty;
				
            if (!ObvaTro.FinUPIData.IsEncryptionEnable)
            {
                responsetxt = request;
            }
            else
            {
                var constantStr = "<ENCRYPTION_SALT>";
				responsetxt = DependencyService.Get<IUpiCrypto>().Encrypt(request, DependencyService.Get<IUpiCrypto>().CalculateMd5Hash(request + constantStr));
            }
            return responsetxt;
        }
        /// <summary>
        /// Returns true when every adjacent pair is either equal or rises by exactly one, as in
        /// "1234", "1123" or "1111". Null, empty and one-character strings return false. length
        /// counts the current run, and reaching the full length means the whole string is one run.
        /// Example "1123": the run grows 2, 3, 4 and returns true at the last pair.
        /// </summary>
        public static bool isIncremental(string source)
        {
            if (string.IsNullOrEmpty(source))
                return false;
            if (source.Length == 1)
                return false;
            int length = 1; //For first digit itself
            for (int i = 0; i < source.Length - 1; i++)
            {
                char currentChar = source[i];
                char nextChar = source[i + 1];
                if (currentChar == source[i + 1] || source[i + 1] == source[i] + 1)
                {
                    length++;
                    if (length >= source.Length)
                        return true;
                }
                else
                {
                    length = 1;
                }
            }
            return false;
        }
        /// <summary>
        /// Compares character codes and returns true only when each character is exactly one below
        /// the previous, as in "4321". Unlike isIncremental, a repeated digit ends the check with
        /// false. Strings of zero or one character return false, and a null argument throws.
        /// </summary>
        public static bool isDecremental(String mpin)
        {
            String userInput = mpin;
            bool isValidPin = false;
            int[] pinArray = new int[mpin.Length];

            for (int i = 0; i < userInput.Length; i++)
            {
                pinArray[i] = userInput.ToCharArray()[i];
            }

            for (int i = 1; i < pinArray.Length; i++)
            {
                if (pinArray[i - 1] == pinArray[i] + 1)
                {
                    isValidPin = true;
                }
                else
                {
                    isValidPin = false;
                    break;
                }
            }

            return isValidPin;
        }

    }
}
