/*
 * Supplies static helpers for a network-device command-line simulator: conversions among IPv4
 * masks, prefix lengths, wildcard masks and binary or hex strings, subnet IDs for IPv4 and IPv6,
 * and the text of many show and running-config outputs. Most output methods read the shared
 * RouterConfig.runningConfig for the current device and call RouterConfig.Load on "RunningConfig_"
 * files named after other devices in Topology connections. In those connections conn[0] is the
 * link type, conn[1] and conn[3] are the two device names, and conn[2] and conn[4] are their
 * ports. The multi-step dialogs (Configure, Banner with BannerContinue, and the three TFTP copy
 * methods) are called once per line of user input and choose their step from Console.Mode or the
 * current Console.Prompt(). Between calls they keep data in the static fields BannerSet, serverIp
 * and ipOrHostname and in Console.tftpFilename, while routing text funnels through
 * routesArrayListToString and the MAC table relies on shortestPath.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Serialization;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using ClassExtensions;

/// <summary>
/// Every member is static, so all callers share the same BannerSet, serverIp, ipOrHostname and hash
/// object; none of the methods take a lock.
/// </summary>
public class SimHelper {
    /// <summary>
    /// Null until the first GetMd5Hash call creates it; that one instance is then reused for every
    /// later hash in the process.
    /// </summary>
    private static MD5 _md5Hash = null;
    /// <summary>
    /// Set by the host-prompt step of CopyRunTftp, CopyFlashTftp or CopyTftpFlash and read at their
    /// later steps, so the host step must run before the destination step of the same dialog. A
    /// failed IPAddress.TryParse on it leaves it null, which the hostname branches then overwrite;
    /// otherwise it keeps its value until the next host answer.
    /// </summary>
    private static System.Net.IPAddress serverIp;
    /// <summary>
    /// Three slots carried from Banner to BannerContinue: [0] the banner keyword as typed, [1] the
    /// delimiter as a one-character string, [2] the text gathered so far. Both methods replace it
    /// with a fresh empty array once the banner is stored, so the next banner starts clean.
    /// </summary>
    public static string[] BannerSet = new string[3];
    public static string ipOrHostname = string.Empty;
    /// <summary>
    /// Codes for the filterType argument of pipeFilterBeginOrEnd: 1 begin, 2 end, 3 section, 4
    /// exclude, 5 include. Callers pass these numbers directly, so they must match; any other
    /// number makes that method return an empty string.
    /// </summary>
    private static int filterTypeBegin = 1, filterTypeEnd = 2, filterTypeSection = 3, filterTypeExclude = 4, filterTypeInclude = 5;
    /// <summary>
    /// Joins with a single "\n" and adds none at the end; an empty array gives an empty string.
    /// </summary>
    public static string JoinArray(string[] arr) {
        return string.Join("\n", arr);
    }
    /// <summary>
    /// Splitting on an empty pattern cuts between every character, and Regex.Split also yields an
    /// empty string before the first and after the last, so "ab" becomes {"", "a", "b", ""};
    /// callers must skip those two ends.
    /// </summary>
    public static string[] explodeCharacters(string input) {
        return Regex.Split(input, string.Empty);
    }
    /// <summary>
    /// Finds a month number by parsing "&lt;name&gt; 1, 2000" with DateTime.Parse under the current
    /// culture, so a short or full month name such as "Mar" or "March" gives 3. Text that does not
    /// parse is logged and treated as January (1) instead of throwing, so a bad month inside
    /// parseDate quietly becomes 1.
    /// </summary>
    public static int monthToInt(string monthString) {
        try {
        DateTime month = DateTime.Parse(monthString + " 1, 2000");
        return month.Month;
        } catch (Exception e) {
            Console.Log(e.ToString());
        }
        return 1;
    }
    /// <summary>
    /// Accepts exactly four space-separated fields: a colon-separated time, then the day and the
    /// month name in either order, then the year, as in "10:05 7 Mar &lt;year&gt;" or "10:05 Mar 7
    /// &lt;year&gt;". Any other field count, and any exception while parsing or building the date,
    /// logs and returns DateTime.MinValue, which callers can test for.
    /// </summary>
    public static DateTime parseDate(string dateString) {
    	try {
            string[] arr = dateString.Split(' ');
            int num;
            if (arr.Length == 4) {
                string[] timeArr = arr[0].Split(':');
                // Absent or empty time parts count as zero, so "9" gives 9:00:00 and "9::30" gives
                // 9:00:30. Field 1 then decides the order: when it is a number it is the day and
                // field 2 the month name, otherwise field 1 is the month and field 2 the day. A
                // non-numeric time part or year makes int.Parse throw into the catch.
                int hour = timeArr.Length > 0 ? timeArr[0] != string.Empty ? int.Parse(timeArr[0]) : 0 : 0,
                    minute = timeArr.Length > 1 ? timeArr[1] != string.Empty ? int.Parse(timeArr[1]) : 0 : 0,
                    second = timeArr.Length > 2 ? timeArr[2] != string.Empty ? int.Parse(timeArr[2]) : 0 : 0,
                    day = int.TryParse(arr[1], out num) ? int.Parse(arr[1]) : int.Parse(arr[2]),
                    month = int.TryParse(arr[1], out num) ? monthToInt(arr[2]) : monthToInt(arr[1]),
                    year = int.Parse(arr[3]);
                // The constructor throws for impossible values, such as day 31 in a 30-day month
                // or hour 24; that lands in the catch, so those inputs also give MinValue.
                return new DateTime(year, month, day, hour, minute, second);
            }
        } catch (Exception e) {
            Console.Log(e.ToString());
        }
        return DateTime.MinValue;
    }
    public static string Now() {
        return Now(string.Empty);
    }
    /// <summary>
    /// Time comes from RouterConfig.runningConfig.Now() rather than straight from the system clock,
    /// so every timestamp follows the device's own clock; an empty format falls back to DateTime's
    /// default ToString.
    /// </summary>
    public static string Now(string format) {
        if (format == string.Empty) {
            return RouterConfig.runningConfig.Now().ToString();
        }
        return RouterConfig.runningConfig.Now().ToString(format);
    }
    /// <summary>
    /// Measured on the device clock against Console.TimeIn; if the device clock is behind TimeIn
    /// the span comes out negative.
    /// </summary>
    public static TimeSpan UpTime() {
        return RouterConfig.runningConfig.Now() - Console.TimeIn;
    }
    /// <summary>
    /// The pattern gives short day and month names, the day without a leading zero, the 24-hour
    /// hour without padding, then minutes, seconds and the four-digit year.
    /// </summary>
    public static String fullBootDate() {
        return Console.TimeIn.ToString("ddd MMM d H:mm:ss yyyy");
    }
    /// <summary>
    /// Writes bits from lowest to highest, then reverses only the used part. The do-while always
    /// writes at least one digit, so 0 gives "0"; 5 writes 1, 0, 1 and returns "101"; -1 gives
    /// thirty-two 1s.
    /// </summary>
    public static string IntToBinary(int x) {
        char[] bin = new char[32];
        int i = 0;
        do {
            bin[i++] = ((x & 1) == 1) ? '1' : '0';
            // Shifting as uint fills with zeros from the left, so a negative x still reaches 0
            // after at most 32 passes and never runs past the 32-slot buffer.
            x = (int)((uint)x >> 1);
        } while (x != 0);
        Array.Reverse(bin, 0, i);
        return new string(bin, 0, i);
    }
    /// <summary>
    /// Turns a prefix length into a dotted mask, reading the part after '/' when the slash sits
    /// past position 0, so "x/24" and "24" both give 255.255.255.0. Anything else goes whole to
    /// ConvertSlashToSubnet. Any exception there or in IPAddress.Parse is logged and null is
    /// returned, so callers must check the result for null.
    /// </summary>
    public static System.Net.IPAddress AddressFromSlash(string slash) {
        try {
            if (slash.IndexOf('/') > 0) {
                string[] parts = slash.Split('/');
                return IPAddress.Parse(ConvertSlashToSubnet(parts[1].ToString()));
            } else {
                return IPAddress.Parse(ConvertSlashToSubnet(slash));
            }
        } catch (Exception e) {
            Console.Log(e.ToString());
            return null;
        }
    }
    /// <summary>
    /// Takes the first substring matching Rex.IPAddress out of longer text and parses it. When
    /// nothing matches, or the match does not parse, IPAddress.Parse throws and the method logs and
    /// returns null.
    /// </summary>
    public static System.Net.IPAddress AddressFromString (string ip) {
        try {
            return IPAddress.Parse(Regex.Match(ip, Rex.IPAddress).ToString());
        } catch (Exception e) {
            Console.Log(e.ToString());
            return null;
        }
    }
    public static string ConvertSlashToSubnet(string slash) {
        int s = Convert.ToInt32(slash);
        if (s == 0) {
            return "0.0.0.0";
        }
        string subnet = string.Empty;
        int octets = 0;
        while (s > 0) {
            int lOctet = s > 8 ? 8 : s;
            s -= lOctet;
            // One to eight leading ones in an octet: 1 bit gives 128, 7 bits give 254, 8 bits give
            // 255.
            double num = 256 - Math.Pow(2, (8 - lOctet));
            subnet += "." + num.ToString();
            octets++;
        }
        for(; octets < 4; octets++){
            subnet += ".0";
        }
        // Every octet was appended with a leading dot, so the first character is always a dot and
        // is dropped here.
        subnet = subnet.Substring(1);
        return subnet;
    }
    public static string ConvertIPToSlash(System.Net.IPAddress ip) {
        return ConvertIPToSlashInt(ip).ToString();
    }
    public static int ConvertIPToSlashInt(System.Net.IPAddress ip) {
        int counter = 0;
        string[] octets = ip.ToString().Split('.');
        foreach (string octet in octets) {
            int intOctet = Convert.ToInt32(octet);
            for (int rest = intOctet; rest > 0; rest = (rest << 1) & 255) {
                counter++;
            }
            if (intOctet == 0) {
                break;
            }
        }
        return counter;
    }
    public static int WildToSlash (string wildcard) {
        switch (wildcard) {
            case "0.0.0.0": return 32;
            case "0.0.0.1": return 31;
            case "0.0.0.3": return 30;
            case "0.0.0.7": return 29;
            case "0.0.0.15": return 28;
            case "0.0.0.31": return 27;
            case "0.0.0.63": return 26;
            case "0.0.0.127": return 25;
            case "0.0.0.255": return 24;
            case "0.0.1.255": return 23;
            case "0.0.3.255": return 22;
            case "0.0.7.255": return 21;
            case "0.0.15.255": return 20;
            case "0.0.31.255": return 19;
            case "0.0.63.255": return 18;
            case "0.0.127.255": return 17;
            case "0.0.255.255": return 16;
            case "0.1.255.255": return 15;
            case "0.3.255.255": return 14;
            case "0.7.255.255": return 13;
            case "0.15.255.255": return 12;
            case "0.31.255.255": return 11;
            case "0.63.255.255": return 10;
            case "0.127.255.255": return 9;
            case "0.255.255.255": return 8;
            case "1.255.255.255": return 7;
            case "3.255.255.255": return 6;
            case "7.255.255.255": return 5;
            case "15.255.255.255": return 4;
            case "31.255.255.255": return 3;
            case "63.255.255.255": return 2;
            case "127.255.255.255": return 1;
            default: return 0;
        }
    }
    public static System.Net.IPAddress SlashToWild(int slash) {
        switch (slash) {
            case 32: return IPAddress.Parse("0.0.0.0");
            case 31: return IPAddress.Parse("0.0.0.1");
            case 30: return IPAddress.Parse("0.0.0.3");
            case 29: return IPAddress.Parse("0.0.0.7");
            case 28: return IPAddress.Parse("0.0.0.15");
            case 27: return IPAddress.Parse("0.0.0.31");
            case 26: return IPAddress.Parse("0.0.0.63");
            case 25: return IPAddress.Parse("0.0.0.127");
            case 24: return IPAddress.Parse("0.0.0.255");
            case 23: return IPAddress.Parse("0.0.1.255");
            case 22: return IPAddress.Parse("0.0.3.255");
            case 21: return IPAddress.Parse("0.0.7.255");
            case 20: return IPAddress.Parse("0.0.15.255");
            case 19: return IPAddress.Parse("0.0.31.255");
            case 18: return IPAddress.Parse("0.0.63.255");
            case 17: return IPAddress.Parse("0.0.127.255");
            case 16: return IPAddress.Parse("0.0.255.255");
            case 15: return IPAddress.Parse("0.1.255.255");
            case 14: return IPAddress.Parse("0.3.255.255");
            case 13: return IPAddress.Parse("0.7.255.255");
            case 12: return IPAddress.Parse("0.15.255.255");
            case 11: return IPAddress.Parse("0.31.255.255");
            case 10: return IPAddress.Parse("0.63.255.255");
            case 9: return IPAddress.Parse("0.127.255.255");
            case 8: return IPAddress.Parse("0.255.255.255");
            case 7: return IPAddress.Parse("1.255.255.255");
            case 6: return IPAddress.Parse("3.255.255.255");
            case 5: return IPAddress.Parse("7.255.255.255");
            case 4: return IPAddress.Parse("15.255.255.255");
            case 3: return IPAddress.Parse("31.255.255.255");
            case 2: return IPAddress.Parse("63.255.255.255");
            case 1: return IPAddress.Parse("127.255.255.255");
            default: return IPAddress.Parse("255.255.255.255");
        }
    }
    /// <summary>
    /// Hashes the UTF-8 bytes of input and writes each of the 16 digest bytes as two lowercase hex
    /// digits, so the result is always 32 characters long. A null input makes Encoding.GetBytes
    /// throw.
    /// </summary>
    public static string GetMd5Hash(string input) {
        if (_md5Hash == null) {
            // Lazy creation on first use; the same MD5 object serves every later call.
            _md5Hash = MD5.Create();
        }
        byte[] data = _md5Hash.ComputeHash(Encoding.UTF8.GetBytes(input));

        var sBuilder = new StringBuilder();
        for (int i = 0; i < data.Length; i++) {
            sBuilder.Append(data[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }
    public static IPAddress nextIP(IPAddress ip) {
        byte[] bytes = ip.GetAddressBytes();
        int[] octets = new int[4];
        octets[0] = int.Parse(bytes[0].ToString());
        octets[1] = int.Parse(bytes[1].ToString());
        octets[2] = int.Parse(bytes[2].ToString());
        octets[3] = int.Parse(bytes[3].ToString());
        if (octets[3] == 255) {
            if (octets[2] == 255) {
                if (octets[1] == 255) {
                    if (octets[0] == 255) {
                        return IPAddress.Parse("0.0.0.0");
                    } else {
                        octets[0]++;
                        return IPAddress.Parse(octets[0].ToString() + ".0.0.0");
                    }
                } else {
                    octets[1]++;
                    return IPAddress.Parse(octets[0].ToString() + "." + octets[1].ToString() + ".0.0");
                }
            } else {
                octets[2]++;
                return IPAddress.Parse(octets[0].ToString() + "." + octets[1].ToString() + "." + octets[2].ToString() + ".0");
            }
        } else {
            octets[3]++;
            return IPAddress.Parse(octets[0].ToString() + "." + octets[1].ToString() + "." + octets[2].ToString() + "." + octets[3].ToString());
        }
    }
    /// <summary>
    /// Turns any mask object into a prefix length through its ToString() and Commands.SubToSlash,
    /// then clears host bits with SubnetIDwihSlash. Callers pass both IPAddress masks and dotted
    /// mask strings. A null address or mask returns null rather than throwing.
    /// </summary>
    public static System.Net.IPAddress SubnetID (System.Net.IPAddress ip, object subnet) {
        if (ip == null || subnet == null) {
            return null;
        }
        return SubnetIDwihSlash(ip, Commands.SubToSlash(subnet.ToString()));
    }
    public static int WildcardToSlash(string wildCardMask) {
        return WildToSlash(wildCardMask);
    }
    /// <summary>
    /// Keeps the first subSlash bits of the address and clears the rest. Each octet becomes an
    /// 8-digit binary string, and one counter runs down across all 32 positions, copying a bit
    /// while it is above 0 and writing '0' after that. An octet of 200 (11001000) in the third
    /// place under /20 keeps its first four bits and becomes 11000000 = 192. A prefix outside 0 to
    /// 32 returns the address unchanged, and /0 gives 0.0.0.0.
    /// </summary>
    public static System.Net.IPAddress SubnetIDwihSlash (System.Net.IPAddress ip, int subSlash) {
        if (ip == null) {
            return null;
        }
        if (subSlash < 0 || subSlash > 32) {
            return ip;
        }
        byte[] ipBytes = ip.GetAddressBytes();
        string[] octets = new string[4];
        string[] octetNetworks = new string[4];
        string subnet = string.Empty;
        for (int i = 0; i < 4; i++) {
            octets[i] = Convert.ToString(ipBytes[i], 2).PadLeft(8, '0');
        }
        for (int i = 0; i < 4; i++) {
            octetNetworks[i] = string.Empty;
            for (int j = 0; j < 8; j++) {
                if (subSlash > 0) {
                    octetNetworks[i] += octets[i].Substring(j, 1);
                } else {
                    octetNetworks[i] += '0';
                }
                subSlash--;
            }
            subnet += Convert.ToInt32(octetNetworks[i], 2).ToString() + '.';
        }
        return System.Net.IPAddress.Parse(subnet.TrimEnd('.'));
    }
    /// <summary>
    /// Classful prefix from the first octet: 0-127 gives 8, 128-191 gives 16, 192-223 gives 24, and
    /// 224 and above give 32, so SubnetIDclassful returns those last addresses unchanged.
    /// </summary>
    public static int SlashForClassfulIP(IPAddress ip) {
        byte[] ipBytes = ip.GetAddressBytes();
        if (ipBytes[0] >= 0 && ipBytes[0] <= 127) {
            return 8;
        } else if (ipBytes[0] >= 128 && ipBytes[0] <= 191) {
            return 16;
        } else if (ipBytes[0] >= 192 && ipBytes[0] <= 223) {
            return 24;
        } else {
            return 32;
        }
    }
    public static IPAddress SubnetIDclassful(IPAddress ip) {
        return SubnetIDwihSlash(ip, SlashForClassfulIP(ip));
    }
    /// <summary>
    /// Gives the IPv6 prefix as a hex string, not an IPAddress, so prefixes can be compared as
    /// text. It writes only the first ceil(mask/8) bytes, two hex digits per byte, with a colon
    /// before every second byte, and writes neither the groups past the prefix nor "::". Two
    /// addresses on the same prefix with the same mask therefore give identical strings. A null
    /// address returns null.
    /// </summary>
    public static string SubnetIDv6 (IPAddress ip, int mask) {
        if (ip == null) {
            return null;
        }
        byte[] ipBytes = ip.GetAddressBytes();
        string[] octets = new string[16];
        string[] octetNetworks = new string[8];
        string subnet = string.Empty;
        // Dividing as decimal keeps the fraction, so Ceiling counts a partial byte: masks 57 to 64
        // each cover 8 bytes and mask 65 covers 9.
        for (int i = 0; i < Math.Ceiling((decimal)mask/8); i++) {
            if (i != 0 && i % 2 == 0) {
                subnet += ":";
            }
            octets[i] = Convert.ToString(ipBytes[i], 2).PadLeft(8, '0');
            // True only for the final byte when the mask ends inside it. With mask 60 at i = 7, 60
            // - 56 = 4 bits are kept and four zeros appended, so byte 0xAB (10101011) becomes A0.
            if (mask % 8 != 0 && mask - (8 * (i + 1)) < 0) {
                string remainingZerosSection = octets[i].Substring(0, mask - 8 * i);
                for (int j = 0; j < (8 - (mask - (8 * i))); j++) {
                    remainingZerosSection += "0";
                }
                subnet += SimHelper.BinToHex(remainingZerosSection);
            } else {
                subnet += SimHelper.BinToHex(octets[i]);
            }
        }
        // Pads the last group to four hex digits: mask 8 writes one byte "AB" and becomes "AB00",
        // and mask 0 writes nothing and becomes "0000".
        while (subnet.Split(':').Last().Length < 4) {
            subnet += "0";
        }
        return subnet;
    }
    /// <summary>
    /// Converts a string of '0' and '1' digits to uppercase hex, four bits per digit. A length that
    /// is not a multiple of 8 is left-padded with zeros to the next multiple, so "101" becomes
    /// "00000101" and gives "05". A 4-character group holding anything other than 0 or 1 matches no
    /// case and adds nothing.
    /// </summary>
    public static string BinToHex (string binary) {
        string hexString = string.Empty;
        int mod = binary.Length % 8;
        if (mod != 0) {
            binary = binary.PadLeft(((binary.Length/8) + 1)   *   8, '0');
        }
        for (int i = 0; i < binary.Length; i += 4) {
            switch (binary.Substring(i, 4)) {
                case "0000": hexString += "0"; break;
                case "0001": hexString += "1"; break;
                case "0010": hexString += "2"; break;
                case "0011": hexString += "3"; break;
                case "0100": hexString += "4"; break;
                case "0101": hexString += "5"; break;
                case "0110": hexString += "6"; break;
                case "0111": hexString += "7"; break;
                case "1000": hexString += "8"; break;
                case "1001": hexString += "9"; break;
                case "1010": hexString += "A"; break;
                case "1011": hexString += "B"; break;
                case "1100": hexString += "C"; break;
                case "1101": hexString += "D"; break;
                case "1110": hexString += "E"; break;
                case "1111": hexString += "F"; break;
            }
        }
        return hexString;
    }
    /// <summary>
    /// Returns the mask covering the longest run of equal leading bits of two IPv4 addresses. If
    /// they differ only in the last octet, 1 (00000001) against 2 (00000010), the first difference
    /// is at bit 30, so 30 bits match and the result is 255.255.255.252. Equal addresses return
    /// 255.255.255.255.
    /// </summary>
    public static IPAddress smallestSubnet(IPAddress ip1, IPAddress ip2) {
        if (ip1.ToString() == ip2.ToString()) {
            return System.Net.IPAddress.Parse("255.255.255.255");
        }
        string ip1Binary = IPtoBinary(ip1).Replace(".", string.Empty);
        string ip2Binary = IPtoBinary(ip2).Replace(".", string.Empty);
        int slashSubnet = 0;
        for (int i = 0; i < 32; i++) {
            if (ip1Binary[i] != ip2Binary[i]) {
                return IPAddress.Parse(ConvertSlashToSubnet(slashSubnet.ToString()));
            }
            slashSubnet++;
        }
        return IPAddress.Parse("0.0.0.0");
    }
    /// <summary>
    /// Four 8-digit binary octets joined by dots; an octet of 10 becomes 00001010, and 0 comes back
    /// from ConvertDecimalToBinary as "0" and is padded to eight zeros. smallestSubnet strips the
    /// dots to get one 32-character string.
    /// </summary>
    public static string IPtoBinary(IPAddress ip) {
        byte[] bytes = ip.GetAddressBytes();
        int[] octets = new int[4];
        octets[0] = int.Parse(bytes[0].ToString());
        octets[1] = int.Parse(bytes[1].ToString());
        octets[2] = int.Parse(bytes[2].ToString());
        octets[3] = int.Parse(bytes[3].ToString());
        return ConvertDecimalToBinary(octets[0]).PadLeft(8, '0') + "." + ConvertDecimalToBinary(octets[1]).PadLeft(8, '0') + "." + ConvertDecimalToBinary(octets[2]).PadLeft(8, '0') + "." + ConvertDecimalToBinary(octets[3]).PadLeft(8, '0');
    }
    /// <summary>
    /// Compares the first four bytes from left to right, and the first byte that differs decides;
    /// equal addresses return false, caught early by the ToString check.
    /// </summary>
    public static bool IpLessThan(IPAddress ip1, IPAddress ip2) {
        if (ip1.ToString() == ip2.ToString()) {
            return false;
        }
        byte[] bytes1 = ip1.GetAddressBytes(),
               bytes2 = ip2.GetAddressBytes();
        for (int i = 0; i < 4; i++) {
            if (bytes1[i] > bytes2[i]) {
                return false;
            } else {
                if (bytes1[i] < bytes2[i]) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Mirror of IpLessThan with the comparisons swapped, so equal addresses are neither less nor
    /// greater.
    /// </summary>
    public static bool IpGreaterThan (IPAddress ip1, IPAddress ip2) {
        if (ip1.ToString() == ip2.ToString()) {
            return false;
        }
        byte[] bytes1 = ip1.GetAddressBytes(),
               bytes2 = ip2.GetAddressBytes();
        for (int i = 0; i < 4; i++) {
            if (bytes1[i] < bytes2[i]) {
                return false;
            } else {
                if (bytes1[i] > bytes2[i]) {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// True when any part of input matches Rex.IPAddress, because Regex.IsMatch does not require
    /// the whole string to match unless the pattern itself is anchored.
    /// </summary>
    public static bool isValidIP(string input) {
        return Regex.IsMatch(input, Rex.IPAddress);
    }
    public static bool checkRegex(string input, string regex) {
        return Regex.IsMatch(input, regex);
    }
    /// <summary>
    /// Returns the first match as text, or an empty string when nothing matches.
    /// </summary>
    public static string resultForRegex(string input, string regex) {
        return Regex.Match(input, regex).ToString();
    }
    public static string ipStringFromInput(string input) {
        return Regex.Match(input, Rex.IPAddress).ToString();
    }
    public static string slashStringFromInput(string input) {
        return Regex.Match(input, Rex.SlashSub).ToString();
    }
    /// <summary>
    /// When AddressFromSlash returns null, calling ToString() on it throws NullReferenceException,
    /// so the input must contain a prefix that converts.
    /// </summary>
    public static string AddressStringFromSlashInput(string input) {
        return AddressFromSlash(slashStringFromInput(input)).ToString();
    }
    /// <summary>
    /// Reads the number that Rex.IntPort matches in interface text; when nothing matches, int.Parse
    /// throws FormatException. parseSlot works the same way with Rex.IntSlot.
    /// </summary>
    public static int parsePort(string intNum) {
        return int.Parse(Regex.Match(intNum, Rex.IntPort).ToString());
    }
    public static int parseSlot(string intNum) {
        return int.Parse(Regex.Match(intNum, Rex.IntSlot).ToString());
    }
    /// <summary>
    /// Replaces an Ethernet entry with a new one built from slot and port, carrying over only
    /// LinkConnected plus the device name and type, so every other setting on that port goes back
    /// to what the Ethernet constructor sets. The list index comes from port alone, port 1 at index
    /// 0.
    /// </summary>
    public static void resetEthernet(int slot, int port) {
        RouterConfig.runningConfig.E[(port-1)] = new Ethernet(slot, port, RouterConfig.runningConfig.E[(port-1)].LinkConnected, RouterConfig.runningConfig._DeviceName, RouterConfig.runningConfig.getNetworkDeviceType());
    }
    /// <summary>
    /// Pairs the entries of routingTable in order with Ethernet 1, 2, ... from getE. A pair yields
    /// output only when that interface is up and its subnet ID and mask equal the entry's. A static
    /// route in _Routes naming port i blocks protocol lines; otherwise the first enabled feature
    /// among eigrp, ospf and rip with a process named in the interface's RoutingEigrp, RoutingOspf
    /// or RoutingRip adds one line.
    /// </summary>
    public static List<string> showIpRoute() {
        string[] routingTable = new string[] {
            "172.16.10.0/24",
            "172.16.20.0/24"
        };
        List<string> output = new List<string>();
        int i = 1;
        foreach (string route in routingTable) {
            bool writeRoute = false;
            Ethernet eth = RouterConfig.runningConfig.getE(i);
            if (!eth.Shut && (SubnetID(eth.Ip, eth.Subnet).ToString() == Regex.Match(route, Rex.IPAddress).ToString() && eth.Subnet.ToString() == ConvertSlashToSubnet(Regex.Match(route, Rex.SlashSub).ToString()))) {
                TimeSpan t = RouterConfig.runningConfig.Now() - eth.Updated;
                string ts;
                // Route age: one day or more prints like "2d5h"; less prints zero-padded hh:mm:ss,
                // so 1 h 2 min 3 s gives "01:02:03".
                if(t.TotalDays >= 1){
                    ts = t.Days + "d" + t.Hours + "h";
                } else {
                    ts = t.Hours.ToString().PadLeft(2, '0') + ":" + t.Minutes.ToString().PadLeft(2, '0') + ":" + t.Seconds.ToString().PadLeft(2, '0');
                }
                foreach (string[] staticRoute in RouterConfig.runningConfig._Routes) {
                    // Only the port number is compared, taken from the second field of the static
                    // route with Rex.IntPort.
                    if (!writeRoute && Regex.Match(staticRoute[1], Rex.IntPort).ToString() == i.ToString()) {
                        writeRoute = true;
                    }
                }
                if (!writeRoute && RouterConfig.runningConfig.getFeatureForByName("eigrp").isEnabled) {
                    foreach (Eigrp rp in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Eigrp))) {
                        if (string.Compare(rp.Name, eth.RoutingEigrp, StringComparison.OrdinalIgnoreCase) == 0) {
                            // The network text puts i followed by 0 into the third octet, so
                            // interface 1 shows 10 and interface 2 shows 20.
                            output.Add("192.168." + i + "0.0/24, ubest/mbest: 1/0\n    *via " + eth.Ip + ", Eth" + eth.slotPortString(false) + ", [90/Rand?], " + ts + ", eigrp-" + rp.Name + ", internal\n");
                            writeRoute = true;
                        }
                    }
                }
                if (!writeRoute && RouterConfig.runningConfig.getFeatureForByName("ospf").isEnabled) {
                    foreach (Ospf rp in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Ospf))) {
                        if (string.Compare(rp.Name, eth.RoutingOspf, StringComparison.OrdinalIgnoreCase) == 0) {
                            output.Add("192.168." + i + "0.0/24, ubest/mbest: 1/0\n    *via " + eth.Ip + ", Eth" + i + ", [110/4??], " + ts + ", ospf-" + rp.Name + ", intra\n");
                            writeRoute = true;
                        }
                    }
                }
                if (!writeRoute && RouterConfig.runningConfig.getFeatureForByName("rip").isEnabled) {
                    foreach (Rip rp in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Rip))) {
                        if (string.Compare(rp.Name, eth.RoutingRip, StringComparison.OrdinalIgnoreCase) == 0) {
                            output.Add("192.168." + i + "0.0/24, ubest/mbest: 1/0\n    *via " + eth.Ip + ", Eth" + i + ", [120/0], " + ts + ", rip-" + rp.Name + ", rip\n");
                            writeRoute = true;
                        }
                    }
                }
            }
            i++;
        }
        return output;
    }
    /// <summary>
    /// Keeps lines whose first space-separated token exactly equals one of the comma-separated
    /// codes, so "C,S" keeps lines starting "C " or "S " and drops the legend. Lines starting with
    /// a space, and blank lines, have an empty first token, so they survive only when the filter
    /// holds an empty item, as with the trailing comma in "C,".
    /// </summary>
    public static string shIpRoute(string filter) {
        string[] lines = shIpRoute().Split('\n');
        string[] filters = filter.Split(',');
        string newOutput = string.Empty;
        foreach (string line in lines) {
            if (filters.Contains(line.Split(' ')[0])) {
                newOutput += line + "\n";
            }
        }
        return newOutput;
    }
    /// <summary>
    /// Reads the routing table from RouteSimulator for the running config. The code legend and
    /// gateway text come first only when the current simulator isIOS; otherwise the result starts
    /// with a bare newline.
    /// </summary>
    public static string shIpRoute() {
        List<IPRoute> routingTable = RouteSimulator.getRoutingTable(RouterConfig.runningConfig);
        string codes = "\n";
        if (SimulatorInfo.CurrentSimulator().isIOS) {
            codes = "Codes: C - connected, S - static, R - RIP, M - mobile, B - BGP\n       D - EIGRP, EX - EIGRP external, O - OSPF, IA - OSPF inter area\n       N1 - OSPF NSSA external type 1, N2 - OSPF NSSA external type 2\n       E1 - OSPF external type 1, E2 - OSPF external type 2\n       i - IS-IS, su - IS-IS summary, L1 - IS-IS level-1, L2 - IS-IS level-2\n       ia - IS-IS inter area, * - candidate default, U - per-user static route\n       o - ODR, P - periodic downloaded static route\n\nGateway of last resort is not set\n\n";
        }
        codes += routesArrayListToString(routingTable, "show ip route");
        return codes;
    }
    /// <summary>
    /// Lowercases and trims the filter, maps "ospf" to "ospfv3", and asks RouteSimulator for
    /// connected routes only with "connected" or "all" and for static routes only with "static" or
    /// "all"; the filter plus a comma goes in as the protocol list. The header's entry count is the
    /// Count of that list.
    /// </summary>
    public static string shIpRouteVersion6 (string filter = "All") {
        filter = filter.ToLower().Trim();
        if (filter == "ospf") {
            filter = "ospfv3";
        }
        List<IPRoute> routingTable = RouteSimulator.getIPV6RoutingTable(RouterConfig.runningConfig, filter == "connected" || filter == "all", filter == "static" || filter == "all", filter + ",", null, null, null, null, "show ipv6 route");
        string codes    = "IPv6 Routing Table - " + routingTable.Count + " entries\nCodes: C - Connected, L - Local, S - Static, R - RIP, B - BGP\n       U - Per-user Static route\n       I1 - ISIS L1, I2 - ISIS L2, IA - ISIS interarea, IS - ISIS summary\n       O - OSPF intra, OI - OSPF inter, OE1 - OSPF ext 1, OE2 - OSPF ext 2\n       ON1 - OSPF NSSA ext 1, ON2 - OSPF NSSA ext 2\n       D - EIGRP, EX - EIGRP external\n";
        // The isIPv6 flag skips the subnetted-header pass, while the "show ip route" format still
        // folds repeated routes into indented continuation lines.
        codes                   += routesArrayListToString(routingTable, "show ip route", true);
        return codes;
    }
    /// <summary>
    /// Invalid routes are dropped, the rest are sorted with IPRoute.sortRoutes and duplicates
    /// removed with IPRouteEqualityComparer. For IPv4 a first pass builds one header per run of
    /// entries sharing a classful network, and the second pass prints each header when its run
    /// starts. Both passes walk the same sorted list, so headers line up with their routes only
    /// when the sort keeps each classful network together.
    /// </summary>
    static string routesArrayListToString (List<IPRoute> entries, string format, bool isIPv6 = false) {
        string output = string.Empty;
        entries = entries.FindAll(obj => obj.isValidRoute());
        entries.Sort((s, t) => IPRoute.sortRoutes(s, t));
        IPRouteEqualityComparer iprc = new IPRouteEqualityComparer();
        entries = entries.Distinct(iprc);
        
        int numOfSubnets = 0;
        string allSubnets = string.Empty;
        int lowestSlash = 32;
        IPRoute previousIPRoute = null;
        IPAddress previousDestination = null;
        List<string> variableSubnettedInfo = new List<string>();

        // First pass: one variableSubnettedInfo item per run of entries with the same
        // getClassfulSubnet(), in order. A run of a single entry adds an empty string, which keeps
        // later items aligned with their runs.
        if (!isIPv6) {
            string[] destArray = null;
            foreach (IPRoute entry in entries) {
                // Seeds the comparison with the first entry's network so that entry does not close
                // an empty run.
                if (previousDestination == null) {
                    previousDestination = entry.getClassfulSubnet();
                }
                if (!previousDestination.Equals(entry.getClassfulSubnet())) {
                    // Closing a run. Three entries in one classful network with masks /24, /24 and
                    // /30 leave allSubnets "24,30,", lowestSlash 24 and numOfSubnets 3, which
                    // gives "... /24 is variably subnetted, 3 subnets, 2 masks".
                    if (numOfSubnets > 1) {
                        // The list always ends in a comma, so Split leaves an empty last part and
                        // one is subtracted: "24,30," gives three parts and 2 masks.
                        int numOfMasks = allSubnets.Split(',').Length - 1;
                        if (numOfMasks > 1) {
                            variableSubnettedInfo.Add("     " + previousDestination.ToString() + "/" + lowestSlash + " is variably subnetted, " + numOfSubnets + " subnets, " + numOfMasks + " masks  \n");
                        } else {
                            variableSubnettedInfo.Add("     " + previousDestination.ToString() + "/" + lowestSlash + " is subnetted, " + numOfSubnets + " subnets  \n");
                        }
                    } else {
                        variableSubnettedInfo.Add(string.Empty);
                    }
                    previousDestination = entry.getClassfulSubnet();
                    numOfSubnets = 0;
                    lowestSlash = 32;
                    allSubnets = string.Empty;
                }
                numOfSubnets++;
                // Records each distinct prefix length once, as "n," in the comma list.
                if (!allSubnets.Contains(entry.subnetSlashMask() + ",")) {
                    allSubnets += entry.subnetSlashMask() + ",";
                }
                // The header shows the shortest prefix seen in the run.
                if (lowestSlash > entry.subnetSlashMask()) {
                    lowestSlash = entry.subnetSlashMask();
                }
            }
            // do this for the last route
            if (previousDestination != null) {
                // The loop closes a run only when the next run starts, so the last run is closed
                // here; previousDestination is still null only when there were no entries.
                if (numOfSubnets > 1) {
                    int numOfMasks = allSubnets.Split(',').Length - 1;
                    if (numOfMasks > 1) {
                        variableSubnettedInfo.Add("     " + previousDestination + "/" + lowestSlash + " is variably subnetted, " + numOfSubnets + " subnets, " + numOfMasks + " masks  \n");
                    } else {
                        variableSubnettedInfo.Add("     " + previousDestination + "/" + lowestSlash + " is subnetted, " + numOfSubnets + " subnets  \n");
                    }
                } else {
                    variableSubnettedInfo.Add(string.Empty);
                }
            }
            allSubnets = null;
            previousDestination = null;
        }
        // Second pass. firstLine and identingLine go to IPRoute.ToString for every entry and
        // change only when a header is taken from the queue.
        bool firstLine = true;
        bool identingLine = false;
        previousDestination = null;
        foreach (IPRoute entry in entries) {
            if (SimulatorInfo.CurrentSimulator().isIOS) {
                // A new classful network starts a run, so the next queued header is printed and
                // removed; an empty one prints nothing.
                if (previousDestination == null || !previousDestination.Equals(entry.getClassfulSubnet())) {
                    previousDestination = entry.getClassfulSubnet();
                    // Headers are only printed for the "show ip route" format; any other format
                    // leaves the queue untouched.
                    if (variableSubnettedInfo.Count > 0 && format == "show ip route") {
                        string subnettedInfo = variableSubnettedInfo[0];
                        output += subnettedInfo;
                        variableSubnettedInfo.RemoveAt(0);
                        // After a non-empty header the following entries are indented. firstLine
                        // stays true with no header or under a "variably subnetted" header, and
                        // becomes false under a plain "is subnetted" header.
                        identingLine = !string.IsNullOrEmpty(subnettedInfo);
                        firstLine = !identingLine || subnettedInfo.Contains("variably");
                    }
                }
                // An entry that IPRoute.areRoutesEqual matches with the last printed entry prints
                // only its viaPart, indented, as another path for the same route. previousIPRoute
                // is not moved on then, so a third matching route is still compared with the
                // first.
                if (previousIPRoute != null && format == "show ip route" && IPRoute.areRoutesEqual(previousIPRoute, entry, true)) {
                    output += "                     " + entry.viaPart + "\n";
                } else {
                    previousIPRoute = entry;
                    output += entry.ToString(firstLine, identingLine) + "\n";
                }
            } else if (SimulatorInfo.CurrentSimulator().isNXOS) {
                output += entry.ToString(firstLine, identingLine) + "\n";
            }
        }
        return output;
    }
    public static string shIpEigrpTopology() {
        return shIpEigrpTopology(false);
    }
    /// <summary>
    /// Returns an empty string when the running config has no process of the needed type, Eigrpv6
    /// or Eigrp. Only entries for the "eigrp," or "eigrpv6," filter are requested. The format
    /// passed is not "show ip route", so no subnetted headers or folded via lines appear.
    /// </summary>
    public static string shIpEigrpTopology(bool ipv6) {
        if (RouterConfig.runningConfig._RoutingProtocols.OfType(ipv6 ? typeof(Eigrpv6) : typeof(Eigrp)).Count <= 0) {
            return string.Empty;
        }
        string output = "IP-EIGRP Topology Table for AS\nCodes: P - Passive, A - Active, U - Update, Q - Query, R - Reply,\nr - Reply status\n\n";
        List<IPRoute> entries = ipv6 ? RouteSimulator.getIPV6RoutingTable(RouterConfig.runningConfig, true, false, "eigrpv6,", null, null, null, null, "show ipv6 eigrp topology") : RouteSimulator.getRoutingTable(RouterConfig.runningConfig, true, false, "eigrp,", null, null, null, null, "show ip eigrp topology");
        output += routesArrayListToString(entries, "show ipv6 eigrp topology", ipv6);
        return output;
    }
    /// <summary>
    /// Prints the header for each Eigrp process even when no neighbor follows. A row needs a local
    /// interface that is up, routed, addressed and whose subnet ID is in the process's Networks,
    /// then a link from it to a router or switch, then a far interface that is up, routed,
    /// addressed and inside the Networks of some Eigrp process on the far device. num keeps
    /// counting across processes, and the hold, uptime and timer columns are fixed text.
    /// </summary>
    public static string shIpEigrpNeighbors() {
        string output = string.Empty;
        int num = 0;
        foreach (Eigrp eigrp in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Eigrp))) {
            output += "IP-EIGRP neighbors for process " + eigrp.Name + "\nH   Address         Interface      Hold Uptime    SRTT   RTO   Q   Seq\n                                   (sec)          (ms)        Cnt  Num\n";
            
            foreach (Interface inter in RouterConfig.runningConfig.getAllInterfaces()) {
                if (!inter.Shut && !inter.Switchport && (inter.Ip != null && inter.Subnet != null) && eigrp.Networks.Contains(SubnetID(inter.Ip, inter.Subnet))) {
                    foreach (string[] conn in Topology.ConnectionsOfTypeToDevice(inter.Type, RouterConfig.runningConfig._DeviceName, inter.slotPortString(false), true)) {
                        // && binds tighter than ||, so the link is skipped when either end is
                        // neither a "Switch: " nor a "Router: " device.
                        if (!conn[1].StartsWith("Switch: ") && !conn[1].StartsWith("Router: ") || !conn[3].StartsWith("Switch: ") && !conn[3].StartsWith("Router: ")) {
                            continue;
                        }
                        
                        // The far device is whichever end is not this one; its port is then
                        // conn[4] or conn[2] to match.
                        string deviceName = conn[1] == RouterConfig.runningConfig._DeviceName ? conn[3] : conn[1];
                        // The far device's settings are read from its own "RunningConfig_" file,
                        // named from Topology.cleanDeviceName with ": " turned into "_".
                        RouterConfig interRunningConfig = RouterConfig.Load("RunningConfig_" + Topology.cleanDeviceName(deviceName).Replace(": ", "_") + ".cjc", false);
                        Interface interfaceThere = interRunningConfig.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[4] : conn[2], inter.Type);
                        if (!interfaceThere.Shut && !interfaceThere.Switchport && (interfaceThere.Ip != null && interfaceThere.Subnet != null)) {
                            if (!interRunningConfig.RPofTypeExists("eigrp")) {
                                continue;
                            }
                            foreach (Eigrp eigrp2 in interRunningConfig._RoutingProtocols.OfType(typeof(Eigrp))) {
                                if (eigrp2.Networks.Contains(SubnetID(interfaceThere.Ip, interfaceThere.Subnet))) {
                                    // Only the first matching far process adds a row, so each link
                                    // gives at most one row per local process.
                                    output += (num++).ToString().PadRight(4, ' ') + interfaceThere.Ip.ToString().PadRight(16, ' ') + inter.Type.Remove(2) + inter.slotPortString(false).PadRight(13, ' ') + "14   00:00:07  40     1000  0   40\n";
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        return output;
    }
    /// <summary>
    /// Works like shIpEigrpNeighbors for Eigrpv6, but the local interface must name this process in
    /// eigrpv6 and carry IPv6 addresses and prefix lengths. The far side needs some Eigrpv6 process
    /// whose name equals its own interface's eigrpv6 value, not necessarily this process's name.
    /// The header is printed only when at least one neighbor was found.
    /// </summary>
    public static string shIpv6EigrpNeighbors() {
        string output = string.Empty;
        int num = 0;
        foreach (Eigrpv6 eigrp in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Eigrpv6))) {
            string neighbors = string.Empty;
            foreach (Interface inter in RouterConfig.runningConfig.getAllInterfaces()) {
                if (!inter.Shut && !inter.Switchport && inter.Ipv6.Count > 0 && inter.Ipv6Slash.Count > 0 && inter.eigrpv6 != null && inter.eigrpv6 == eigrp.Name) {
                    foreach (string[] conn in Topology.ConnectionsOfTypeToDevice(inter.Type, RouterConfig.runningConfig._DeviceName, inter.slotPortString(false), true)) {
                        if (!conn[1].StartsWith("Switch: ") && !conn[1].StartsWith("Router: ") || !conn[3].StartsWith("Switch: ") && !conn[3].StartsWith("Router: ")) {
                            continue;
                        }
                        string deviceName = conn[1] == RouterConfig.runningConfig._DeviceName ? conn[3] : conn[1];
                        RouterConfig interRunningConfig = RouterConfig.Load("RunningConfig_" + Topology.cleanDeviceName(deviceName).Replace(": ", "_") + ".cjc", false);
                        Interface interfaceThere = interRunningConfig.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[4] : conn[2], inter.Type);
                        if (!interfaceThere.Shut && !interfaceThere.Switchport && interfaceThere.Ipv6.Count > 0 && interfaceThere.Ipv6Slash.Count > 0 && interfaceThere.eigrpv6 != null) {
                            foreach (Eigrpv6 eigrpTwo in interRunningConfig._RoutingProtocols.OfType(typeof(Eigrpv6))) {
                                if (eigrpTwo.Name == interfaceThere.eigrpv6) {
                                    // Each new row goes before the earlier ones, so rows come out
                                    // in the reverse of the order found; the far interface's
                                    // link-local address sits on the next line.
                                    neighbors = (num++).ToString().PadRight(4, ' ') + "Link-local address:     " + inter.Type.Remove(2) + inter.slotPortString(false).PadRight(13, ' ') + "14   00:00:07  40     1000  0   40\n    " + interfaceThere.Ipv6LocalLink.ToString() + "\n" + neighbors;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(neighbors)) {
                output += "IP-EIGRP neighbors for process " + eigrp.Name + "\nH   Address                 Interface       Hold Uptime   SRTT   RTO  Q  Seq\n                                            (sec)         (ms)       Cnt Num\n" + neighbors;
            }
        }
        return output;
    }
    /// <summary>
    /// One block per Ospfv3 process of fixed timer text; only the process name, router ID, area
    /// count, area IDs and per-area interface counts come from the config.
    /// </summary>
    public static string showIpv6Ospf () {
        string output = string.Empty;
        foreach (Ospfv3 ospf in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Ospfv3))) {
            output += " Routing Process \"ospfv3 " + ospf.Name + "\" with ID " + ospf.RouterId +
                      "\n SPF schedule delay 5 secs, Hold time between two SPFs 10 secs" +
                      "\n Minimum LSA interval 5 secs. Minimum LSA arrival 1 secs" +
                      "\n LSA group pacing timer 240 secs" +
                      "\n Interface flood pacing timer 33 msecs" +
                      "\n Retransmission pacing timer 66 msecs" +
                      "\n Number of external LSA 0. Checksum Sum 0x000000" +
                      "\n Number of areas in this router is " + ospf.areas().Count + ". " + ospf.areas().Count + " normal 0 stub 0 nssa" +
                      "\n Reference bandwidth unit is 100 mbps\n";
            List<string> areas = new List<string>(ospf.areas());
            // Sorting is by string, so area "10" comes before "2"; area "0" is labelled BACKBONE.
            areas.Sort();
            foreach (string area in areas) {
                output += "    Area " + ((area == "0") ? "BACKBONE" : string.Empty) + "(" + area + ")" +
                          "\n        Number of interfaces in this area is " + ospf.interfacesInArea(area).Count +
                          "\n        SPF algorithm executed 3 times" +
                          "\n        Number of LSA 7. Checksum Sum 0x05c39e" +
                          "\n        Number of DCbitless LSA 0" +
                          "\n        Number of indication LSA 0" +
                          "\n        Number of DoNotAge LSA 0" +
                          "\n        Flood list length 0\n";
            }
        }
        return output;
    }
    /// <summary>
    /// Checks every link of this device; conn[0], the link type, also serves as the interface type
    /// passed to getInterface.
    /// </summary>
    public static string showIpv6OspfNeighbor () {
        string output = string.Empty;
        List<ClassExtensions.StringArray> conns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, RouterConfig.runningConfig._DeviceName, true);
        foreach (string[] conn in conns) {
            string deviceName = conn[1] == RouterConfig.runningConfig._DeviceName ? conn[3] : conn[1];
            RouterConfig runningConfigThere = RouterConfig.Load("RunningConfig_" + deviceName.Replace(": ", "_") + ".cjc", false);
            Interface remoteInterface = runningConfigThere.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[4] : conn[2], conn[0]);
            Interface localInterface = RouterConfig.runningConfig.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[2] : conn[4], conn[0]);
            // Both ends must be up and have the same, set area at index 1 of OSPFv3. Then, each pair
            // of IPv6 addresses on a shared prefix produces one line.
            // A PC on a Gigabit link has no interface of that type, so it is passed over.
            if (remoteInterface != null && !remoteInterface.Shut && !localInterface.Shut && !string.IsNullOrEmpty(localInterface.OSPFv3[1]) && remoteInterface.OSPFv3[1] == localInterface.OSPFv3[1]) {
                for (int i = 0; i < remoteInterface.Ipv6AddressList.Count; i++) {
                    for (int j = 0; j < localInterface.Ipv6AddressList.Count; j++) {
                        if (SubnetIDv6(remoteInterface.Ipv6AddressList[i], remoteInterface.Ipv6SlashList[i]) == SubnetIDv6(localInterface.Ipv6AddressList[j], localInterface.Ipv6SlashList[j])) {
                            string remote_id = "00"
                                + remoteInterface.Ipv6LocalLink.GetAddressBytes()[9].ToString("X2") + "."
                                + remoteInterface.Ipv6LocalLink.GetAddressBytes()[10].ToString("X2") + remoteInterface.Ipv6LocalLink.GetAddressBytes()[13].ToString("X2") + "."
                                + remoteInterface.Ipv6LocalLink.GetAddressBytes()[14].ToString("X2") + remoteInterface.Ipv6LocalLink.GetAddressBytes()[15].ToString("X2");
                            // The Neighbor ID column shows the far interface's IPv4 address or a
                            // blank, and 34 spaces leave the Pri, State and Dead Time columns
                            // empty. One row is written for each pair of far and local addresses
                            // on the same prefix, so two shared prefixes give two rows.
                            output += (remoteInterface.Ip != null ? remoteInterface.Ip.ToString() : " ").PadRight(16) + " ".PadRight(34) + localInterface.InterfaceID().ToString().PadRight(16) + localInterface.Type + localInterface.slotPortString(false) + "\n";
                        }
                    }
                }
            }
        }
        if (!string.IsNullOrEmpty(output)) {
            output = "Neighbor ID     Pri   State           Dead Time   Interface ID    Interface\n" + output;
        }
        return output;
    }
    /// <summary>
    /// Pairs each link's far and local interfaces and writes one row per pair of addresses on a
    /// shared IPv6 prefix. The area test only needs OSPFv3[1] to be equal on both ends, so two ends
    /// that both lack an area also pass; showIpv6OspfNeighbor additionally requires a non-empty
    /// area.
    /// </summary>
    public static string showIpv6Neighbors () {
        string output = string.Empty;
        List<ClassExtensions.StringArray> conns = Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, RouterConfig.runningConfig._DeviceName, true);
        foreach (string[] conn in conns) {
            string deviceName = conn[1] == RouterConfig.runningConfig._DeviceName ? conn[3] : conn[1];
            RouterConfig runningConfigThere = RouterConfig.Load("RunningConfig_" + deviceName.Replace(": ", "_") + ".cjc", false);
            Interface remoteInterface = runningConfigThere.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[4] : conn[2], conn[0]);
            Interface localInterface = RouterConfig.runningConfig.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[2] : conn[4], conn[0]);
            // A PC on a Gigabit link has no interface of that type, so it is passed over.
            if (remoteInterface != null && !remoteInterface.Shut && !localInterface.Shut && remoteInterface.OSPFv3[1] == localInterface.OSPFv3[1]) {
                for (int i = 0; i < remoteInterface.Ipv6AddressList.Count; i++) {
                    for (int j = 0; j < localInterface.Ipv6AddressList.Count; j++) {
                        if (SubnetIDv6(remoteInterface.Ipv6AddressList[i], remoteInterface.Ipv6SlashList[i]) == SubnetIDv6(localInterface.Ipv6AddressList[j], localInterface.Ipv6SlashList[j])) {
                            // Builds a link-layer text from the far link-local address: "00", then
                            // bytes 9 and 10, then 13, 14 and 15 in hex, giving three four-digit
                            // groups separated by dots. Bytes 8, 11 and 12 are not used.
                            string remote_id = "00"
                                + remoteInterface.Ipv6LocalLink.GetAddressBytes()[9].ToString("X2") + "."
                                + remoteInterface.Ipv6LocalLink.GetAddressBytes()[10].ToString("X2") + remoteInterface.Ipv6LocalLink.GetAddressBytes()[13].ToString("X2") + "."
                                + remoteInterface.Ipv6LocalLink.GetAddressBytes()[14].ToString("X2") + remoteInterface.Ipv6LocalLink.GetAddressBytes()[15].ToString("X2");
                            // Columns: the far link-local padded to 42, a fixed age of 6, the
                            // built address, state REACH, then the first two letters of the local
                            // interface type and its slot/port.
                            output += remoteInterface.Ipv6LocalLink.ToString().PadRight(42) + "  6 " + remote_id + "  REACH " + localInterface.Type.Substring(0, 2) + localInterface.slotPortString(false) + "\n";
                        }
                    }
                }
            }
        }
        if (!string.IsNullOrEmpty(output)) {
            output = "IPv6 Address                              Age Link-layer Addr State Interface\n" + output;
        }
        return output;
    }
    /// <summary>
    /// Builds two independent parts: RIP from process "1" of the running config, then OSPF for one
    /// of three fixed lab devices. If neither part adds text the result is two newlines.
    /// </summary>
    public static string shIpProtocols () {
        string protocolInfo = string.Empty;
        //RIP
        if (RouterConfig.runningConfig.getRP("1", "rip") != null) {
            Rip rip = (Rip)RouterConfig.runningConfig.getRP("1", "rip");
            // RIP output needs at least one network statement. Each up, addressed Ethernet or
            // Serial whose classful network equals a configured network is listed once per
            // matching network.
            if (rip.Networks.Count > 0) {
                protocolInfo += "Routing Protocol is \"rip\"\n  Outgoing update filter list for all interfaces is not set\n  Incoming update filter list for all interfaces is not set\n  Sending updates every 30 seconds, next due in 0 seconds\n  Invalid after 180 seconds, hold down 180, flushed after 240\n  Redistributing: rip\n  Default version control: send version 1, receive any version\n    Interface             Send  Recv  Triggered RIP  Key-chain\n";
                foreach (Ethernet eth in RouterConfig.runningConfig.E) {
                    if (!eth.Shut && eth.Ip != null && eth.Subnet != null) {
                        foreach (IPAddress network in rip.Networks) {
                            // An interface is listed under RIP when its classful network is one of
                            // the configured networks.
                            if (SubnetIDclassful(eth.Ip).Equals(network)) {
                                protocolInfo += "    FastEthernet" + eth.slotPortString(false) + "       1     1 2\n";
                            }
                        }
                    }
                }
                foreach (Serial ser in RouterConfig.runningConfig.Serial) {
                    if (!ser.Shut && ser.Ip != null && ser.Subnet != null) {
                        foreach (IPAddress network in rip.Networks) {
                            if (SubnetIDclassful(ser.Ip).Equals(network)) {
                                protocolInfo += "    Serial" + ser.slotPortString(false) + "             1     1 2\n";
                            }
                        }
                    }
                }
                protocolInfo += "  Automatic network summarization is in effect\n  Maximum path: 4\n  Routing for Networks:\n";

                foreach (IPAddress network in rip.Networks) {
                    protocolInfo += "    " + network.ToString() + "\n";
                }
                protocolInfo += "  Routing Information Sources:\n    Gateway         Distance      Last Update\n  Distance: (default is 120)\n\n";
            }
        }
        //OSPF 
        //only supports single area
        RouterConfig routerLabA = RouterConfig.Load("RunningConfig_Router_Lab_A.cjc", false);
        // OSPF neighbor lines are worked out from these three fixed lab configs and the fixed
        // process numbers 100, 101 and 102, whatever device is current; Console.deviceCon only
        // picks which view is printed.
        RouterConfig routerLabB = RouterConfig.Load("RunningConfig_Router_Lab_B.cjc", false);
        RouterConfig routerLabC = RouterConfig.Load("RunningConfig_Router_Lab_C.cjc", false);
        Ospf routerAOspf = (Ospf)routerLabA.getRP("100", "ospf");
        Ospf routerBOspf = (Ospf)routerLabB.getRP("101", "ospf");
        Ospf routerCOspf = (Ospf)routerLabC.getRP("102", "ospf");
        string protocol = string.Empty;
        string neighborhoodID = string.Empty;
        // View from lab A: its own line when its process has networks, then B and C lines when
        // both ends of the A-B serial link are up with the expected fixed address and mask and A
        // has its host statement for that link. Both B's statement for its A-side address and its
        // statement for the B-C link must be present for either line, and C's line also needs C's
        // own statement for that link.
        if (Console.deviceCon == "Router: Lab_A") {
            protocol = "100";
            if (routerAOspf != null && routerAOspf.Networks.Count > 0) {
                neighborhoodID = "    " + routerAOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
            }
            bool routerB = false, routerC = false;
            if (routerAOspf != null && routerBOspf != null && (!routerLabA.getS("0/0").Shut && routerLabA.getS("0/0").Ip != null && routerLabA.getS("0/0").Subnet != null) && (!routerLabB.getS("0/0").Shut && routerLabB.getS("0/0").Ip != null && routerLabB.getS("0/0").Subnet != null) && (routerLabA.getS("0/0").Ip.ToString() == "172.16.20.1" && routerLabA.getS("0/0").Subnet.ToString() == "255.255.255.0") && (routerLabB.getS("0/0").Ip.ToString() == "172.16.20.2" && routerLabB.getS("0/0").Subnet.ToString() == "255.255.255.0")) {
                foreach (string[] network in routerAOspf.Networks) {
                    if (network[0] == "172.16.20.1" && network[1] == "0.0.0.0" && network[2] == "0") {
                        foreach (string[] network2 in routerBOspf.Networks) {
                            if (network2[0] == "172.16.20.2" && network2[1] == "0.0.0.0" && network2[2] == "0") {
                                routerB = true;
                            }
                            if (network2[0] == "172.16.30.1" && network2[1] == "0.0.0.0" && network2[2] == "0") {
                                routerC = true;
                            }
                        }
                    }
                }
                if (routerB && routerC) {
                    if (routerBOspf != null) {
                        neighborhoodID += "    " + routerBOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
                    }
                    if (routerCOspf != null) {
                        foreach (string[] network3 in routerCOspf.Networks) {
                            if (network3[0] == "172.16.30.2" && network3[1] == "0.0.0.0" && network3[2] == "0") {
                                neighborhoodID += "    " + routerCOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
                            }
                        }
                    }
                }
            }
        }
        // View from lab B: A's line when the A-B link and both host statements match, then B's own
        // line whenever its process exists, then C's line when the B-C link and both host
        // statements match.
        if (Console.deviceCon == "Router: Lab_B") {
            protocol = "101";
            if (routerAOspf != null && routerBOspf != null && (!routerLabA.getS("0/0").Shut && routerLabA.getS("0/0").Ip != null && routerLabA.getS("0/0").Subnet != null) && (!routerLabB.getS("0/0").Shut && routerLabB.getS("0/0").Ip != null && routerLabB.getS("0/0").Subnet != null) && (routerLabA.getS("0/0").Ip.ToString() == "172.16.20.1" && routerLabA.getS("0/0").Subnet.ToString() == "255.255.255.0") && (routerLabB.getS("0/0").Ip.ToString() == "172.16.20.2" && routerLabB.getS("0/0").Subnet.ToString() == "255.255.255.0")) {
                foreach (string[] network in routerBOspf.Networks) {
                    if (network[0] == "172.16.20.2" && network[1] == "0.0.0.0" && network[2] == "0") {
                        foreach (string[] network2 in routerAOspf.Networks) {
                            if (network2[0] == "172.16.20.1" && network2[1] == "0.0.0.0" && network2[2] == "0") {
                                neighborhoodID += "    " + routerAOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
                            }
                        }
                    }
                }
            }
            if (routerBOspf != null) {
                neighborhoodID += "    " + routerBOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
            }
            if (routerBOspf != null && routerCOspf != null && (!routerLabB.getS("0/1").Shut && routerLabB.getS("0/1").Ip != null && routerLabB.getS("0/1").Subnet != null) && (!routerLabC.getS("0/0").Shut && routerLabC.getS("0/0").Ip != null && routerLabC.getS("0/0").Subnet != null) && (routerLabB.getS("0/1").Ip.ToString() == "172.16.30.1" && routerLabB.getS("0/1").Subnet.ToString() == "255.255.255.0") && (routerLabC.getS("0/0").Ip.ToString() == "172.16.30.2" && routerLabC.getS("0/0").Subnet.ToString() == "255.255.255.0")) {
                foreach (string[] network in routerBOspf.Networks) {
                    if (network[0] == "172.16.30.1" && network[1] == "0.0.0.0" && network[2] == "0") {
                        foreach (string[] network2 in routerCOspf.Networks) {
                            if (network2[0] == "172.16.30.2" && network2[1] == "0.0.0.0" && network2[2] == "0") {
                                neighborhoodID += "    " + routerCOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
                            }
                        }
                    }
                }
            }
            if (string.IsNullOrEmpty(neighborhoodID) && routerBOspf != null) {
                neighborhoodID = "    " + routerBOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
            }
        }
        // View from lab C: when the B-C link matches and B has both its B-C and its A-side host
        // statements, the text becomes B's line, replaced by A's line followed by B's when A has
        // its statement. C's own line is appended when its process has networks.
        if (Console.deviceCon == "Router: Lab_C") {
            protocol = "102";
            bool routerA = false, routerB = false;
            if (routerBOspf != null && routerCOspf != null && (!routerLabB.getS("0/1").Shut && routerLabB.getS("0/1").Ip != null && routerLabB.getS("0/1").Subnet != null) && (!routerLabC.getS("0/0").Shut && routerLabC.getS("0/0").Ip != null && routerLabC.getS("0/0").Subnet != null) && (routerLabB.getS("0/1").Ip.ToString() == "172.16.30.1" && routerLabB.getS("0/1").Subnet.ToString() == "255.255.255.0") && (routerLabC.getS("0/0").Ip.ToString() == "172.16.30.2" && routerLabC.getS("0/0").Subnet.ToString() == "255.255.255.0")) {
                foreach (string[] network in routerCOspf.Networks) {
                    if (network[0] == "172.16.30.2" && network[1] == "0.0.0.0" && network[2] == "0") {
                        foreach (string[] network2 in routerBOspf.Networks) {
                            if (network2[0] == "172.16.30.1" && network2[1] == "0.0.0.0" && network2[2] == "0") {
                                routerB = true;
                            }
                            if (network2[0] == "172.16.20.2" && network2[1] == "0.0.0.0" && network2[2] == "0") {
                                routerA = true;
                            }
                        }
                    }
                }
                if (routerA && routerB) {
                    neighborhoodID = "    " + routerBOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
                    if (routerAOspf != null) {
                        foreach (string[] network in routerAOspf.Networks) {
                            if (network[0] == "172.16.20.1" && network[1] == "0.0.0.0" && network[2] == "0") {
                                neighborhoodID = "    " + routerAOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n" + "    " + routerBOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
                            }
                        }
                    }
                }
            }
            if (routerCOspf != null && routerCOspf.Networks.Count > 0) {
                neighborhoodID += "    " + routerCOspf.NeighborhoodID.PadRight(21, ' ') + "          110      00:00:03\n";
            }
        }
        // protocol stays empty on any other device, so this section prints only when a process is
        // found under the chosen number.
        if (RouterConfig.runningConfig.getRP(protocol, "ospf") != null) {
            Ospf ospf = (Ospf)RouterConfig.runningConfig.getRP(protocol, "ospf");
            // The router ID is the process's NeighborhoodID, and the area count is always written
            // as 1.
            protocolInfo += "Routing Protocol is \"ospf " + ospf.Name + "\"\n  Outgoing update filter list for all interfaces is not set\n  Incoming update filter list for all interfaces is not set\n  Router ID " + ospf.NeighborhoodID + "\n  Number of areas in this router is 1. 1 normal 0 stub 0 nssa\n  Maximum path: 4\n  Routing for Networks:\n";
            foreach (string[] network in ospf.Networks) {
                protocolInfo += "    " + network[0] + " " + network[1] + " area " + network[2] + "\n";
            }
            protocolInfo += "  Routing Information Sources:\n    Gateway         Distance      Last Update\n" + neighborhoodID + "  Distance: (default is 110)\n\n";
        }
        if (string.IsNullOrEmpty(protocolInfo)) {
            protocolInfo = "\n\n";
        }
        return protocolInfo;
    }
    public static string showRipRun() {
        return showRipRun("running-config");
    }
    /// <summary>
    /// Picks the config by exact name; only "running-config" and "startup-config" set router. The
    /// RIP block prints only for process "1" with at least one network, ending in "!"; otherwise
    /// the result is an empty string.
    /// </summary>
    public static string showRipRun(string config) {
        RouterConfig router = null;
        if (config == "running-config") {
            router = RouterConfig.runningConfig;
        } else if(config == "startup-config") {
            router = RouterConfig.startupConfig;
        }
        string ripInfo = string.Empty;
        if (router.getRP("1", "rip") != null) {
            Rip rip = (Rip)router.getRP("1", "rip");
            if (rip.Networks.Count > 0) {
                ripInfo += "router rip\n";
                foreach (IPAddress network in rip.Networks) {
                    ripInfo += " network " + network.ToString() + "\n";
                }
                ripInfo += "!\n";
            }
        }
        return ripInfo;
    }
    public static string showOspfRun() {
        return showOspfRun("running-config");
    }
    /// <summary>
    /// Same config choice as showRipRun. Each Ospf process gives a "router ospf" block with
    /// log-adjacency-changes and one network line per [address, wildcard, area] entry, closed by
    /// "!".
    /// </summary>
    public static string showOspfRun(string config) {
        RouterConfig router = null;
        if (config == "running-config") {
            router = RouterConfig.runningConfig;
        } else if(config == "startup-config") {
            router = RouterConfig.startupConfig;
        }
        string output = string.Empty;
        foreach (Ospf ospf in router._RoutingProtocols.OfType(typeof(Ospf))) {
            output += "router ospf " + ospf.Name + "\n log-adjacency-changes\n";
            foreach (string[] network in ospf.Networks) {
                output += " network " + network[0] + " "
                            + network[1] + " area "
                            + network[2] + "\n";
            }
            output += "!\n";
        }
        return output;
    }
    public static string showEigrpRun() {
        return showEigrpRun("running-config");
    }
    /// <summary>
    /// Each Eigrp process lists its networks, then "auto-summary", with a "no " prefix when
    /// AutoSummary is false.
    /// </summary>
    public static string showEigrpRun(string config) {
        RouterConfig router = null;
        if (config == "running-config") {
            router = RouterConfig.runningConfig;
        } else if (config == "startup-config") {
            router = RouterConfig.startupConfig;
        }
        string output = string.Empty;
        foreach (Eigrp eigrp in router._RoutingProtocols.OfType(typeof(Eigrp))) {
            output += "router eigrp " + eigrp.Name + "\n";
            foreach (IPAddress network in eigrp.Networks) {
                output += " network " + network.ToString() + "\n";
            }
            output += " " + (eigrp.AutoSummary ? string.Empty : "no ") + "auto-summary\n";
            output += "!\n";
        }
        return output;
    }
    public static string showEigrp6Run() {
        return showEigrp6Run("running-config");
    }
    /// <summary>
    /// Each Eigrpv6 process prints a shutdown line ("no shutdown" when Shutdown is false) and a
    /// router-id line only when RouterId is set.
    /// </summary>
    public static string showEigrp6Run(string config) {
        RouterConfig router = null;
        if (config == "running-config") {
            router = RouterConfig.runningConfig;
        } else if (config == "startup-config") {
            router = RouterConfig.startupConfig;
        }
        string output = string.Empty;
        foreach (Eigrpv6 eigrp in router._RoutingProtocols.OfType(typeof(Eigrpv6))) {
            output += "ipv6 router eigrp " + eigrp.Name + "\n"
                    + " " + (eigrp.Shutdown ? string.Empty : "no ") + "shutdown\n"
                    + (eigrp.RouterId != null ? " router-id " + eigrp.RouterId.ToString() + "\n" : string.Empty);
            output += "!\n";
        }
        return output;
    }
    /// <summary>
    /// Uses only the first routing protocol whose Type is "ospf"; the loop breaks there, and output
    /// is replaced rather than appended. Everything except the process name and ID is fixed text,
    /// and with no OSPF process the result is a single newline.
    /// </summary>
    public static string showIpOspf () {
        string output = string.Empty;
        foreach (Router r in RouterConfig.runningConfig._RoutingProtocols) {
            if (r.Type == "ospf") {
                Ospf rOspf = (Ospf)r;
                output = "Routing Process \"ospf " + rOspf.Name + "\" with ID " + rOspf.NeighborhoodID + "\n Start time: 0w1d, Time elapsed: 00:00:07.376\n Supports only single TOS(TOS0) routes\n Supports opaque LSA\n Supports Link-local Signaling (LLS)\n Supports area transit capability\n Router is not originating router-LSAs with maximum metric\n Initial SPF schedule delay 5000 msecs\n Minimum hold time between two consecutive SPFs 10000 msecs\n Maximum wait time between two consecutive SPFs 10000 msecs\n Incremental-SPF disabled\n Minimum LSA interval 5 secs\n Minimum LSA arrival 1000 msecs\n LSA group pacing timer 240 secs\n Interface flood pacing timer 33 msecs\n Retransmission pacing timer 66 msecs\n Number of external LSA 0. Checksum Sum 0x000000\n Number of opaque AS LSA 0. Checksum Sum 0x000000\n Number of DCbitless external and opaque AS LSA 0\n Number of DoNotAge external and opaque AS LSA 0\n Number of areas in this router is 0. 0 normal 0 stub 0 nssa\n Number of areas transit capable is 0\n External flood list length 0\n";
                break;
            }
        }
        return output + "\n";
    }
    /// <summary>
    /// For each local Ospf process, finds every device reachable over OSPF adjacencies in
    /// breadth-first waves from this device, then lists one router link line per reached device per
    /// area it shares with the local process.
    /// </summary>
    public static string showIpOspfDatabase () {
        string output = string.Empty;

        foreach (Ospf o in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Ospf))) {
            output += "\t\t\t            OSPF Router with ID (" + o.NeighborhoodID + ") (Process ID " + o.Name + ")\n";
            
            // completed gathers finished waves and ends up holding every reached device, this one
            // included; scanned_devices is the current wave and temp_devices the next.
            List<string> completed = new List<string>();
            List<string> scanned_devices = new List<string>();
            scanned_devices.Add(RouterConfig.runningConfig._DeviceName);
            while (scanned_devices.Count > 0) {
                // make list of connected routers
                List<string> temp_devices = new List<string>();
                for (int i = 0; i < scanned_devices.Count; i++) {
                    foreach (string[] conn in Topology.connections) {
                        string local_device = string.Empty;
                        string remote_device = string.Empty;
                        if (conn[1] == scanned_devices[i]) {
                            local_device = conn[1];
                            remote_device = conn[3];
                        } else if (conn[3] == scanned_devices[i]) {
                            local_device = conn[3];
                            remote_device = conn[1];
                        } else {
                            continue;
                        }
                        // A device already queued, in this wave, or finished is not checked again,
                        // which stops the walk from circling around rings.
                        if (!temp_devices.Contains(remote_device) && !scanned_devices.Contains(remote_device) && !completed.Contains(remote_device)) {
                            RouterConfig runningConfigLocal = RouterConfig.Load("RunningConfig_" + local_device.Replace(": ", "_") + ".cjc", false);
                            RouterConfig runningConfigRemote = RouterConfig.Load("RunningConfig_" + remote_device.Replace(": ", "_") + ".cjc", false);
                            // Both ends must load and run at least one Ospf process, both
                            // interfaces must exist, be up and share a subnet ID, and some area
                            // covering the local interface must also cover the remote one.
                            if (runningConfigLocal != null && runningConfigRemote != null && runningConfigLocal._RoutingProtocols.OfType(typeof(Ospf)).Count > 0 && runningConfigRemote._RoutingProtocols.OfType(typeof(Ospf)).Count > 0) {
                                Interface localinter = runningConfigLocal.getInterface(conn[1] == scanned_devices[i] ? conn[2] : conn[4], conn[0]);
                                Interface remoteinter = runningConfigRemote.getInterface(conn[1] == scanned_devices[i] ? conn[4]: conn[2], conn[0]);
                                if (localinter == null || remoteinter == null) {
                                    continue;
                                }
                                if (!localinter.Shut && !remoteinter.Shut && SubnetID(localinter.Ip, localinter.Subnet).ToString() == SubnetID(remoteinter.Ip, remoteinter.Subnet).ToString()) {
                                    bool areaCheck = false;
                                    List<int> localAreas = new List<int>();
                                    foreach (Ospf l in runningConfigLocal._RoutingProtocols.OfType(typeof(Ospf))) {
                                        localAreas.AddRange(l.getAreasSupportingInterfaceInt(localinter));
                                    }
                                    foreach (Ospf l in runningConfigRemote._RoutingProtocols.OfType(typeof(Ospf))) {
                                        foreach (int area in l.getAreasSupportingInterfaceInt(remoteinter)) {
                                            if (localAreas.Contains(area)) {
                                                temp_devices.Add(remote_device);
                                                areaCheck = true;
                                                break;
                                            }
                                        }
                                        if (areaCheck) {
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // add previous devices to completed list and move new devices to scanned_devices to loop over again.
                foreach (string dev in scanned_devices) {
                    completed.Add(dev);
                }
                // The walk ends when a wave finds no new device.
                scanned_devices = temp_devices;
            }
            
            Dictionary<int, List<string>> router = new Dictionary<int, List<string>>();
            Dictionary<int, List<string>> network = new Dictionary<int, List<string>>();
            Dictionary<int, List<string>> summaryNet = new Dictionary<int, List<string>>();
            
            // One list per area of the local process; areas of other devices that the local
            // process lacks get no section.
            foreach (int area in o.Areas()) {
                router.Add(area, new List<string>());
                network.Add(area, new List<string>());
                summaryNet.Add(area, new List<string>());
            }
            foreach (string s in completed) {
                RouterConfig runningConfig2 = RouterConfig.Load("RunningConfig_" + s.Replace(": ", "_") + ".cjc", false);
                foreach (Ospf x in runningConfig2._RoutingProtocols.OfType(typeof(Ospf))) {
                    // router is walked through a copy because router[pair.Key] is assigned inside
                    // the loop, and assigning into a Dictionary while enumerating it can make the
                    // enumerator throw. The lists themselves are shared with the copy, so Add
                    // already changes router's list and the assignment stores that same list
                    // again.
                    Dictionary<int, List<string>> routerBuffer = new Dictionary<int, List<string>>(router);
                    foreach (KeyValuePair<int, List<string>> pair in routerBuffer) {
                        if (x.Areas().Contains(pair.Key)) {
                            List<string> tempList = pair.Value;
                            // A device with two Ospf processes in the same area adds two lines;
                            // its ID fills both the Link ID and ADV Router columns, and age,
                            // sequence and checksum are fixed text.
                            tempList.Add(x.NeighborhoodID.PadRight(16, ' ') + x.NeighborhoodID.PadRight(16, ' ') + "56        0x00dccb \n");
                            router[pair.Key] = tempList;
                        }
                    }
                }
            }
            foreach (int area in o.Areas()) {
                if (router.ContainsKey(area)) {
                    output += "\n                Router Link States (Area " + area + ")" + "\n" +
                              "\nLink ID         ADV Router      Age         Seq#       Checksum Link count\n";
                    foreach (string x in router[area]) {
                        output += x;
                    }
                }
                if (network.ContainsKey(area)) {
                    output += "\n                Summary Net Link States (Area " + area + ")" + "\n" +
                              "\nLink ID         ADV Router      Age         Seq#       Checksum\n";
                    foreach (string x in network[area]) {
                        output += x;
                    }
                }
                if (summaryNet.ContainsKey(area)) {
                    output += "\n                Summary Net Link States (Area " + area + ")" + "\n" +
                              "\nLink ID         ADV Router      Age         Seq#       Checksum\n";
                    foreach (string x in summaryNet[area]) {
                        output += x;
                    }
                }
            }
        }
        return output;
    }
    /// <summary>
    /// Returns empty when the running config has no OSPF process or no network statements. For each
    /// link between routers or switches, the local interface must be up, routed, addressed and
    /// covered by a local statement, and the far device must run OSPF with its interface likewise
    /// up, routed, addressed and covered by one of its statements. Each covering far process adds a
    /// row.
    /// </summary>
    public static string showIpOspfNeighbor () {
        if (!RouterConfig.runningConfig.RPofTypeExists("ospf")) {
            return string.Empty;
        }
        string output = string.Empty;
        List<ClassExtensions.StringArray> openNetworks = new List<ClassExtensions.StringArray>();
        foreach (Ospf o in RouterConfig.runningConfig._RoutingProtocols.OfType(typeof(Ospf))) {
            openNetworks.AddRange(o.Networks);
        }
        if (openNetworks.Count < 1) {
            return string.Empty;
        }
        foreach (string[] conn in Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, RouterConfig.runningConfig._DeviceName, true)) {
            if (!conn[1].StartsWith("Router: ") && !conn[1].StartsWith("Switch: ") || !conn[3].StartsWith("Router: ") && !conn[3].StartsWith("Switch: ")) {
                continue;
            }
            Interface inter = RouterConfig.runningConfig.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[2] : conn[4], conn[0]);
            if (inter == null || inter.Shut || inter.Switchport || inter.Ip == null || inter.Subnet == null) {
                continue; /* ignore */
            }
            bool networkIsOpen = false;
            foreach (string[] network in openNetworks) {
                if (SubnetID(inter.Ip, ConvertSlashToSubnet(WildToSlash(network[1]).ToString())).ToString() == network[0]) {
                    networkIsOpen = true;
                    break;
                }
            }
            if (!networkIsOpen) {
                continue; /* ignore */
            }
            string deviceName = conn[1] == RouterConfig.runningConfig._DeviceName ? conn[3] : conn[1];
            RouterConfig runningConfigThere = RouterConfig.Load("RunningConfig_" + deviceName.Replace(": ", "_") + ".cjc", false);
            Interface interfaceThere = runningConfigThere.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[4] : conn[2], conn[0]);
            if (!runningConfigThere.RPofTypeExists("ospf") || interfaceThere.Shut || interfaceThere.Switchport || interfaceThere.Ip == null || interfaceThere.Subnet == null) {
                continue; /* ignore */
            }
            networkIsOpen = false;
            foreach (Ospf o in runningConfigThere._RoutingProtocols.OfType(typeof(Ospf))) {
                foreach (string[] network in o.Networks) {
                    if (SubnetID(interfaceThere.Ip, ConvertSlashToSubnet(WildToSlash(network[1]).ToString())).ToString() == network[0]) {
                        // A matching process with no NeighborhoodID writes a Unity error log
                        // instead of a row but still counts as a match.
                        if (string.IsNullOrEmpty(o.NeighborhoodID)) {
                            UnityEngine.Debug.LogError(interfaceThere.parentDeviceName + "'s OSPF " + o.Name + " doesn't have a Neighborhood ID.");
                        } else {
                            // The neighbor's NeighborhoodID fills both the Neighbor ID and Address
                            // columns; priority, state and dead time are fixed text.
                            output += o.NeighborhoodID.PadRight(18, ' ') + "0   FULL/  -        00:00:36    " + o.NeighborhoodID.PadRight(16, ' ') + inter.Type + inter.slotPortString(false) + "\n";
                        }
                        networkIsOpen = true;
                        break;
                    }
                }
            }
        }
        if (!string.IsNullOrEmpty(output)) {
            return "Neighbor ID     Pri   State           Dead Time   Address         Interface\n" + output;
        }
        return string.Empty;
    }
    /// <summary>
    /// Network address of an IP string under a prefix length: IPv6 gives SubnetIDv6's hex prefix
    /// text and IPv4 the dotted subnet ID. Null or unparseable text returns null.
    /// </summary>
    public static string baseIP(string ip, int slash) {
        IPAddress address;
        if (ip != null && IPAddress.TryParse(ip, out address)) {
            if (address.AddressFamily == AddressFamily.InterNetworkV6) {
                return SimHelper.SubnetIDv6(address, slash);
            }
            return SimHelper.SubnetIDwihSlash(address, slash).ToString();
        }
        return null;
    }
    /// <summary>
    /// Splits on splitBy but keeps bracketed groups whole. While the running count of left minus
    /// right brackets is zero, pieces are added as found; while it is not, they are joined back
    /// with splitBy into mashed, which is added once the count returns to zero. "a.b(c.d).e" gives
    /// "a", "b(c.d)", "e".
    /// </summary>
    public static List<string> splitString(string input, char splitBy = '.', char leftBalanceChar = '(', char rightBalanceChar = ')') {
        // Input without any separator comes back as a one-element list.
        if(input.IndexOf(splitBy) < 0){
            List<string> t = new List<string>();
            t.Add(input);
            return t;
        }
        List<string> cParts = new List<string>();
        int balance = 0;
        string mashed = string.Empty;
        while (input.Length > 0) {
            string part = input;
            int found = part.IndexOf(splitBy);
            // Only a separator past position 0 splits; a leading one keeps the whole rest as one
            // piece, so "a..b" gives "a" and then ".b".
            if (found > 0) {
                part = part.Substring(0, found);
                input = input.Substring(part.Length + 1);
            } else {
                input = input.Substring(part.Length);
            }
            if (part.Contains(leftBalanceChar)) {
                balance += part.Count(f => f == leftBalanceChar);
            }
            if (balance != 0) {
                mashed = (!string.Equals(mashed, string.Empty) ? mashed + splitBy : string.Empty) + part;
            } else {
                if (part != null) {
                    cParts.Add(part);
                }
            }
            if (part.Contains(rightBalanceChar)) {
                balance -= part.Count(f => f == rightBalanceChar);
                if (balance == 0) {
                    if (mashed != null) {
                        cParts.Add(mashed);
                    }
                    mashed = string.Empty;
                }
            }
        }
        // a remaining balance means the parentheses were unbalanced
        if (balance != 0) {
            // Unbalanced brackets are reported through Commands.OutputError and the pieces found
            // so far are still returned; the text of a group that never closes stays in mashed and
            // is left out.
            Commands.OutputError("ResponseInterpreter.splitCommand()", "Unbalanced parenthesis, remainder: " + balance);
        }
        return cParts;
    }
    /// <summary>
    /// Turns the two-character sequences backslash-t and backslash-n typed as text into a real tab
    /// and newline; other escapes are left as they are.
    /// </summary>
    public static string CleanInput(string input) {
        return input.Replace("\\t", "\t").Replace("\\n", "\n");
    }
    public static bool NOT(bool _input) {
        return !_input;
    }
    /// <summary>
    /// Normalises a slot/port string: drops a subinterface part after the last '.', strips leading
    /// zeros from each '/' part, with an all-zero part becoming "0", and accepts only two or three
    /// parts. "01/005.100" becomes "1/5"; one part or more than three returns null.
    /// </summary>
    public static string thinChasisPort(string chassisPortString) {
        if (chassisPortString.Contains(".")) {
            chassisPortString = chassisPortString.Substring(0, chassisPortString.LastIndexOf('.'));
        }
        string[] parts = chassisPortString.Split('/');
        for (int i = 0; i < parts.Length; i++) {
            if (!string.IsNullOrEmpty(parts[i].TrimStart('0'))) {
                parts[i] = parts[i].TrimStart('0');
            } else {
                parts[i] = "0";
            }
        }
        if (parts.Length == 2) {
            return parts[0] + "/" + parts[1];
        } else if(parts.Length == 3) {
            return parts[0] + "/" + parts[1] + "/" + parts[2];
        }
        return null;
    }
    /// <summary>
    /// Applies one output filter to buffer. When filter occurs nowhere in it, every filter type
    /// returns an empty string. Begin keeps the text from the start of the first matching line; end
    /// keeps the text up to the end of the last matching line; section, include and exclude walk
    /// the buffer one match at a time.
    /// </summary>
    public static string pipeFilterBeginOrEnd(int filterType, string buffer, string filter, bool ignoreCase = false) {
        if (buffer.IndexOf(filter, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0) {
            if (filterType == filterTypeBegin) {
                int index = 0;
                index = buffer.IndexOf(filter, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                // LastIndexOf gives -1 when the match is on the first line, so index + 1 is 0 and
                // the whole buffer is kept.
                index = buffer.Substring(0, index).LastIndexOf("\n", StringComparison.OrdinalIgnoreCase);
                buffer = buffer.Substring(index + 1);
                return buffer;
            } else if (filterType == filterTypeEnd) {
                int index = buffer.Length;
                index = buffer.LastIndexOf(filter, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                // Moves forward to the newline after the last match. The text is cut there, so
                // that newline itself is not included; a last line with no newline is kept whole.
                index = buffer.IndexOf("\n", index, StringComparison.OrdinalIgnoreCase);
                buffer = index < 0 ? buffer : buffer.Substring(0, index);
                return buffer;
            } else if (filterType == filterTypeExclude || filterType == filterTypeInclude || filterType == filterTypeSection) {
                // A trailing newline is added when absent, so every line, the last included, ends
                // in "\n" and the slicing below always finds one.
                string newBuffer = buffer.EndsWith("\n") ? buffer : buffer + "\n",
                       excludeOutput = string.Empty;
                int passedLength = 0;
                while (!string.IsNullOrEmpty(newBuffer)) {
                    // Each search starts where the last removed line began, because the removal
                    // moves the following text to that position.
                    passedLength = newBuffer.IndexOf(filter, passedLength, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
                    if (passedLength >= 0) {
                        int index = newBuffer.Substring(0, passedLength).LastIndexOf("\n", StringComparison.OrdinalIgnoreCase);
                        // index points at the "\n" before the line (-1 on the first line), so
                        // index + 1 is the line's first character. The line keeps its own
                        // trailing "\n".
                        string line = newBuffer.Substring(index + 1);
                        line = line.Substring(0, line.IndexOf("\n", StringComparison.OrdinalIgnoreCase) + 1);
                        excludeOutput += line;
                        // Where the part to remove ends; for include and exclude it is just past
                        // the matched line.
                        int sectionEnd = index + 1 + line.Length;
                        if (filterType == filterTypeSection) {
                            // Section mode extends the block over following lines indented deeper
                            // than the matched line, counting leading whitespace characters, and
                            // stops at the first line indented the same or less. For "router x\n
                            // network y\n!\n" filtered on "router", " network y" (one space) joins
                            // and "!" (none) ends the block.
                            int indentation1 = line.Length - line.TrimStart().Length;
                            int pluso = sectionEnd;
                            while (pluso > 0 && pluso < newBuffer.Length) {
                                int io = newBuffer.Substring(pluso).IndexOf("\n", StringComparison.OrdinalIgnoreCase);
                                string lineo = newBuffer.Substring(pluso, io);
                                pluso += lineo.Length + 1;
                                int indentation2 = lineo.Length - lineo.TrimStart().Length;
                                if (indentation2 > indentation1) {
                                    excludeOutput += lineo + "\n";
                                    sectionEnd = pluso;
                                } else {
                                    break;
                                }
                            }
                        }
                        // Removing the matched line (and a section's block) means the next search
                        // cannot find it again. In exclude mode, this remaining text is the result.
                        newBuffer = newBuffer.Remove(index + 1, sectionEnd - index - 1);
                        passedLength = index + 1;
                    } else {
                        break;
                    }
                }
                // Exclude returns the buffer with every matched line, and in section mode its
                // block, taken out; include and section return the taken-out text in order.
                if (filterType == filterTypeExclude) {
                    return newBuffer;
                } else {
                    return excludeOutput;
                }
            }
        }
        // Reached when filter is not found or filterType is not one of the five codes.
        return string.Empty;
    }


    /// <summary>
    /// Parses "&lt;start&gt; &lt;sep&gt; &lt;end&gt;" as exactly three space-separated tokens, such
    /// as "0/3 - 7"; the middle token is never read. Console.setInterfaceNumber moves
    /// Console.InterfaceNum to the start port, and the end is looked up as the start's slot plus
    /// the end number, here "0/7". On success InterfaceNum and Console.EndRange hold the lower and
    /// upper indexes and the method returns true.
    /// </summary>
    public static bool SetRange(string rangeCommand) {
        // Saved so a failed end-port lookup can put the current interface back.
        int tempInterfaceNum = Console.InterfaceNum;
        string[] parts = rangeCommand.Split(' ');
        if (parts.Length != 3) {
            return false;
        }
        if (!RouterConfig.validatePort(parts[0])) {
            return false;
        }
        if (!Console.setInterfaceNumber(parts[0])) {
            return false;
        }
        int endPort;
        if (int.TryParse(parts[2], out endPort)) {
            string thinPort = thinChasisPort(parts[0]);
            // The slot is the text before the first '/' of the normalised start port, so the range
            // always stays inside that slot.
            string firstBasePort = thinPort.Substring(0, thinPort.IndexOf('/'));
            firstBasePort = firstBasePort + "/" + endPort.ToString();
            int endIndex = Console.InterfaceIndexFromString(firstBasePort);
            if (endIndex < 0) {
                Console.InterfaceNum = tempInterfaceNum;
                Console.rangeMode = false;
                return false;
            }
            Console.rangeMode = true;
            // A range written high to low, such as "0/7 - 3", is swapped so InterfaceNum is always
            // the lower index.
            if (endIndex < Console.InterfaceNum) {
                int reverseHolder = Console.InterfaceNum;
                Console.InterfaceNum = endIndex;
                Console.EndRange = reverseHolder;
            } else {
                Console.EndRange = endIndex;
            }
            // A one-port range leaves rangeMode off but still counts as success.
            if (Console.InterfaceNum == Console.EndRange) {
                Console.rangeMode = false;
            }
            return true;
        } else {
            return false;
        }
    }
    /// <summary>
    /// Same steps as SetRange, with validation and index lookups done for the "GigabitEthernet"
    /// type.
    /// </summary>
    public static bool SetGERange(string rangeCommand) {
        int tempInterfaceNum = Console.InterfaceNum;
        string[] parts = rangeCommand.Split(' ');
        if (parts.Length != 3) {
            return false;
        }
        if (!RouterConfig.validateGEPort(parts[0])) {
            return false;
        }
        if (!Console.setInterfaceNumber(parts[0], "GigabitEthernet")) {
            return false;
        }
        int endPort;
        if (int.TryParse(parts[2], out endPort)) {
            string thinPort = thinChasisPort(parts[0]);
            string firstBasePort = thinPort.Substring(0, thinPort.IndexOf('/'));
            firstBasePort = firstBasePort + "/" + endPort.ToString();
            int endIndex = Console.InterfaceIndexFromString(firstBasePort, "GigabitEthernet");
            if (endIndex < 0) {
                Console.InterfaceNum = tempInterfaceNum;
                Console.rangeMode = false;
                return false;
            }
            Console.rangeMode = true;
            if (endIndex < Console.InterfaceNum) {
                int reverseHolder = Console.InterfaceNum;
                Console.InterfaceNum = endIndex;
                Console.EndRange = reverseHolder;
            } else {
                Console.EndRange = endIndex;
            }
            if (Console.InterfaceNum == Console.EndRange) {
                Console.rangeMode = false;
            }
            return true;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Works out the order in which length items are printed row by row so that they read down
    /// columns. The result has length + 1 slots: the item indexes in print order, then the column
    /// count as the last value, which OrderArray reads back.
    /// </summary>
    public static int[] RowsToColumns(int length, int maxSize) {
        // Width 0 does not wrap, so every entry shares one row; a narrow width still gets one column.
        int columns = More.width == 0 ? length : Math.Max(1, (int)Math.Floor(((decimal)More.width + 4) / maxSize));
        // Rows needed when a column is full: ceil(length / columns), so 5 items in 2 columns need
        // 3 rows.
        int solidColumn = (int)Math.Ceiling((decimal)length / columns);
        // Number of columns that get the full solidColumn rows, the rest getting one fewer: 5 % 2
        // = 1, so one column holds 3 items and the other 2. An exact fit gives 0, which is turned
        // into columns below.
        int resultantColumns = length % columns;
        int[] arrangement = new int[length + 1];
        int counter = 0, storage = 0;
        // Pool of item indexes in which a taken slot is set to 0. Item 0 also holds 0, which works
        // because item 0 is always taken first.
        int[] cheatedNumbers = new int[length];
        for (int i = 0; i < length; i++) {
            cheatedNumbers[i] = i;
        }
        if (resultantColumns == 0) {
            resultantColumns = columns;
        }
        // Each pass places the current item, then steps solidColumn untaken items forward,
        // wrapping to the start, to reach the next item printed in the row. Tracing 5 items in 2
        // columns gives 0, 3, 1, 4, 2: rows "0 3", "1 4", "2", so the first column reads 0, 1, 2
        // and the second 3, 4.
        while (storage < cheatedNumbers.Length) {
            arrangement[storage] = cheatedNumbers[counter];
            cheatedNumbers[counter] = 0;
            storage++;
            if (storage == cheatedNumbers.Length) {
                break;
            }
            for (int loop = solidColumn, i = 0; i < loop; i++) {
                if (counter + 1 < cheatedNumbers.Length) {
                    counter++;
                } else {
                    counter = 0;
                }
                if (cheatedNumbers[counter] == 0) {
                    // A taken slot does not count as a step, so the loop runs once more.
                    i--;
                }
            }
            // The step shrinks by one after the first resultantColumns placements and again after
            // every columns placements after that.
            resultantColumns--;
            if (resultantColumns <= 0) {
                solidColumn--;
                resultantColumns = columns;
            }

        }
        // Last slot carries the column count for OrderArray.
        arrangement[length] = columns;
        return arrangement;
    }
    /// <summary>
    /// Reorders input by order and ends each printed row: every columns-th item is trimmed and
    /// given a "\n". With 2 columns and order 0, 3, 1, 4, 2, positions 1 and 3 end their rows and
    /// the last item, alone on its row, gets no newline. The column count in the last slot is never
    /// used as an index, because location stops at input.Length.
    /// </summary>
    public static string[] OrderArray (string[] input, int[] order) {
        string[] output = new string[input.Length];
        int location = 0,
            columns = order.Last();
        foreach (int part in order) {
            if (location < input.Length) {
                // (location + 1) % columns == 0 marks the last item of a row; with one column it
                // holds for every item, the first included.
                if (((location + 1) % columns == 0) && (location != 0 || columns == 1)) {
                    output[location] = input[part].Trim() + "\n";
                } else {
                    output[location] = input[part];
                }
                location++;
            }
        }
        return output;
    }
    /// <summary>
    /// Pads each alias name to the longest one so the " :" separators line up.
    /// </summary>
    public static string ShowCliAlias () {
        string output = "CLI alias commands\n==================\n";
        int paddingWidth = 0;
        foreach (string[] alias in RouterConfig.runningConfig.Alias) {
            if (alias[0].ToString().Length > paddingWidth) {
                paddingWidth = alias[0].ToString().Length;
            }
        }
        foreach (string[] alias in RouterConfig.runningConfig.Alias) {
            output += alias[0].ToString().PadRight(paddingWidth, ' ') + "  :" + alias[1] + "\n";
        }
        return output;
    }
    /// <summary>
    /// Two-call dialog. Outside "configure" mode the first call saves the mode in Console.PMode,
    /// enters "configure" and sets the question prompt. The next call reads the answer from
    /// Console.Command: empty or any prefix of "terminal", such as "t" or "term", enters "global";
    /// a prefix of "memory" or "network" restores the saved mode with a demo message; anything else
    /// restores it with an error.
    /// </summary>
    public static void Configure() {
        if (Console.Mode != "configure") {
            Console.PMode = Console.Mode;
            Console.Mode = "configure";
            Console.PromptSet = "Configuring from terminal, memory, or network [terminal]? ";
        } else {
            if ("terminal".StartsWith(Console.Command, StringComparison.OrdinalIgnoreCase) || string.IsNullOrEmpty(Console.Command)) {
                Console.Mode = "global";
                More.Start("Enter configuration commands, one per line.  End with CNTL/Z.\n");
            } else if ("memory".StartsWith(Console.Command, StringComparison.OrdinalIgnoreCase)
                || "network".StartsWith(Console.Command, StringComparison.OrdinalIgnoreCase)) {
                Console.Mode = Console.PMode;
                Console.print("Not available in Demo version.\n");
            } else {
                Console.Mode = Console.PMode;
                More.Start("?Must be \"terminal\", \"memory\" or \"network\"\n");
            }
            // Clears the answer so it is not handled again as a command.
            Console.Command = string.Empty;
        }
    }
    /// <summary>
    /// The first non-space character of input is the delimiter. If it occurs again after position 0
    /// of the trimmed text, the text between the first two delimiters is stored at once: "#Hi#"
    /// splits into "", "Hi", "" and stores "Hi". Otherwise the console enters "banner" mode and
    /// BannerContinue collects the following lines. banner is matched as a prefix, so "m" selects
    /// motd and "l" login, and any other word stores nothing.
    /// </summary>
    public static void Banner(string banner, string input) {
        char delimiter = input.TrimStart(' ')[0];
        if (input.Trim().LastIndexOf(delimiter) > 0) {
            if ("motd".StartsWith(banner)) {
                RouterConfig.runningConfig._Motd = input.Trim().Split(delimiter)[1];
            } else if ("login".StartsWith(banner)) {
                RouterConfig.runningConfig._LoginBanner = input.Trim().Split(delimiter)[1];
            }
            BannerSet = new string[3];
        } else {
            BannerSet[0] = banner;
            BannerSet[1] = delimiter.ToString();
            // The first character is cut off and a newline added; this becomes the start of the
            // banner text.
            BannerSet[2] = input.Substring(1) + "\n";
            Console.PMode = Console.Mode;
            Console.Mode = "banner";
        }
    }
    /// <summary>
    /// Called for each line typed in "banner" mode. Lines without the delimiter are appended with a
    /// newline and echoed. The line holding it adds only the text before the first delimiter, with
    /// no newline, stores everything as motd or login banner according to the prefix in
    /// BannerSet[0], clears BannerSet and returns to the saved mode.
    /// </summary>
    public static void BannerContinue () {
        if (!Console.Command.Contains(BannerSet[1])) {
            BannerSet[2] += Console.Command + "\n";
            Console.print(Console.Command + "\n");
            Console.Command = string.Empty;
        } else {
            Console.Command = Console.Command.Trim();
            BannerSet[2] += Console.Command.Split(BannerSet[1].ToString().ToCharArray()[0])[0];
            if ("motd".StartsWith(BannerSet[0])) {
                RouterConfig.runningConfig._Motd = BannerSet[2];
            } else if ("login".StartsWith(BannerSet[0])) {
                RouterConfig.runningConfig._LoginBanner = BannerSet[2];
            }
            BannerSet = new string[3];
            Console.Mode = Console.PMode;
            Console.print(Console.Command + "\n");
            Console.Command = string.Empty;
        }
    }
    
    /// <summary>
    /// Builds the binary digits of a non-negative number from the low bit up, then reverses them:
    /// 10 writes 0, 1, 0, 1 and returns "1010". Zero needs its own return because the loop would
    /// write nothing.
    /// </summary>
    public static string ConvertDecimalToBinary(int integer) {
        if (integer == 0) {
            return "0";
        }
        char[] bin = new char[32];
        int i = 0;
        while (integer != 0) {
            bin[i++] = ((integer & 1) == 1) ? '1' : '0';
            integer >>= 1;
        }
        Array.Reverse(bin, 0, i);
        // The unused tail of the 32-slot buffer holds '\0' characters, which Trim('\0') removes.
        return new string(bin).Trim('\0');
    }
    /// <summary>
    /// Tells whether two IPv4 subnets overlap by comparing their network bits over the shorter
    /// prefix: true when the networks are equal or one contains the other. With a /24 and a /16,
    /// the first 16 bits of the /24 network are compared with the /16 network. A /0 mask gives an
    /// empty network string, which matches anything.
    /// </summary>
    public static bool SubnetClash (IPAddress sub1, IPAddress mask1, IPAddress sub2, IPAddress mask2) {
        string[] binSub1 = sub1.ToString().Split('.');
        string[] binSub2 = sub2.ToString().Split('.');
        string networkID1 = string.Empty, networkID2 = string.Empty,
               maskBin1 = string.Empty, maskBin2 = string.Empty;
        string ipBin1 = ConvertDecimalToBinary(int.Parse(binSub1[0])).PadLeft(8, '0') +
                    ConvertDecimalToBinary(int.Parse(binSub1[1])).PadLeft(8, '0') +
                    ConvertDecimalToBinary(int.Parse(binSub1[2])).PadLeft(8, '0') +
                    ConvertDecimalToBinary(int.Parse(binSub1[3])).PadLeft(8, '0');
        string ipBin2 = ConvertDecimalToBinary(int.Parse(binSub2[0])).PadLeft(8, '0') +
                    ConvertDecimalToBinary(int.Parse(binSub2[1])).PadLeft(8, '0') +
                    ConvertDecimalToBinary(int.Parse(binSub2[2])).PadLeft(8, '0') +
                    ConvertDecimalToBinary(int.Parse(binSub2[3])).PadLeft(8, '0');
        // Each mask becomes a prefix length through Commands.SubToSlash and then a run of that
        // many '1's, so the network strings below are only as long as their prefixes.
        for (int i = 0; i < Commands.SubToSlash(mask1.ToString()); i++) {
            maskBin1 += '1';
        }
        for (int i = 0; i < Commands.SubToSlash(mask2.ToString()); i++) {
            maskBin2 += '1';
        }
        // Keeps the address bit wherever the mask string has '1'; since that string is all ones,
        // networkID1 is simply the first prefix-length bits of the address.
        for (int j = 0; j < maskBin1.Length; j++) {
            if (maskBin1.ElementAt(j) == '1' && ipBin1.ElementAt(j) == '1') {
                networkID1 += 1;
            } else {
                networkID1 += 0;
            }
        }
        for (int j = 0; j < maskBin2.Length; j++) {
            if (maskBin2.ElementAt(j) == '1' && ipBin2.ElementAt(j) == '1') {
                networkID2 += 1;
            } else {
                networkID2 += 0;
            }
        }
        if (networkID1.Length < networkID2.Length) {
            return networkID1 == networkID2.Substring(0, networkID1.Length);
        } else {
            return networkID2 == networkID1.Substring(0, networkID2.Length);
        }
    }
    /// <summary>
    /// Two-step copy of the running config to a TFTP server, called once per answer, each call
    /// first echoing the prompt and the answer. At the host prompt, an empty answer, any answer
    /// with a letter (no name lookup is done here) or an unparseable address ends in "exec" mode
    /// with an error; a valid address is kept in serverIp and the destination filename prompt
    /// follows.
    /// </summary>
    public static void CopyRunTftp () {
        Console.print(Console.Prompt() + Console.Command + "\n");
        if (Console.Prompt() == "Address or name of remote host []? ") {
            if (string.IsNullOrEmpty(Console.Command)) {
                Console.print("?Host name or address not specified\n%Error parsing filename (Bad address)\n");
                Console.Mode = "exec";
            } else if (Regex.IsMatch(Console.Command, "[A-Za-z]")) {
                string hostname = Console.Command;
                Console.delayPrint("Translating \"" + hostname + "\"...domain server (255.255.255.255)", new string[] { string.Empty, "\n", string.Empty, string.Empty, "\n" }, "?Invalid host address or name\n%Error parsing filename (Invalid IP address or hostname)\n", 0.8f);
                Console.Mode = "exec";
            } else if (IPAddress.TryParse(Console.Command.Trim(), out serverIp)) {
                Console.PromptSet = "Destination filename [" + RouterConfig.runningConfig.Switchname.ToLower() + "-confg]? ";
            } else {
                Console.print("?Invalid host address or name\n%Error parsing filename (Invalid IP address or hostname)\n");
                Console.Mode = "exec";
            }
        } else {
            // Second answer: an empty one uses the lowercase Switchname plus "-confg"; otherwise
            // the first word is the filename.
            string filename;
            if (string.IsNullOrEmpty(Console.Command)) {
                filename = RouterConfig.runningConfig.Switchname.ToLower() + "-confg";
            } else {
                filename = Console.Command.Split(' ')[0];
            }
            // At least one Ethernet or Serial interface with an IP address must exist before
            // RouteSimulator is asked; otherwise a socket error is printed.
            bool hasIP = false;
            foreach (Ethernet ethernet in RouterConfig.runningConfig.E) {
                if (ethernet.Ip != null) {
                    hasIP = true;
                }
            }
            foreach (Serial serial in RouterConfig.runningConfig.Serial) {
                if (serial.Ip != null) {
                    hasIP = true;
                }
            }
            if (hasIP) { // an interface has an ip address
                RouteSimulatorResponse simResponse = RouteSimulator.tftp(serverIp.ToString());
                PC deviceConfiguration = null;
                // The copy counts only when the simulated route ends at a device whose config is a
                // PC with tftp set; the running config is then added to that PC's
                // savedRunningConfigs.
                if (!string.IsNullOrEmpty(simResponse.destinationDeviceName)) {
                    RouterConfig runningConfig2 = RouterConfig.Load("RunningConfig_" + simResponse.destinationDeviceName.Replace(": ", "_") + ".cjc", false);
                    if (runningConfig2._networkDeviceType == RouterConfig.NetworkDeviceType.PC) {
                        deviceConfiguration = (PC)runningConfig2;
                    }
                }
                if (simResponse.wasSuccesfull && deviceConfiguration != null && deviceConfiguration.tftp) { // completed
                    deviceConfiguration.savedRunningConfigs.Add(RouterConfig.runningConfig);
                    Random x = new Random();
                    // The shown time is a random 0 to 0.9998 seconds for a fixed 940 bytes, and
                    // the rate is 940 divided by that time, rounded up.
                    decimal timetaken = x.Next(9999);
                    timetaken = decimal.Divide(timetaken, 10000);
                    Console.delayPrint("\n", new string[] { string.Empty, string.Empty, "!", "!", "\n" }, "940 bytes copied in " + Math.Round(timetaken, 3) + " secs (" + Math.Ceiling(decimal.Divide((decimal)940, timetaken)) +" bytes/sec)\n", (float)timetaken / 5);
                    Console.Mode = "exec";
                } else {
                    Console.delayPrint(string.Empty, new string[] { ".", ".", ".", "." }, ".\n%Error opening tftp://" + serverIp.ToString() + "/" + filename +" (Timed out)\n", 3f);
                    Console.Mode = "exec";
                }
            } else { // we have no valid connections
                Console.print("%Error opening tftp://" + serverIp.ToString() + "/" + filename + " (Socket error)\n");
                Console.Mode = "exec";
            }
        }
        Console.Command = string.Empty;
    }
    /// <summary>
    /// Three-step copy of a flash file to a TFTP server: source filename (an empty answer keeps
    /// Console.tftpFilename when one is set), remote host, then destination filename. Each call
    /// echoes the prompt and answer and finds its step by comparing Console.Prompt() with the exact
    /// prompt texts, so the texts set and the texts compared must stay identical.
    /// </summary>
    public static void CopyFlashTftp() {
        Console.print(Console.Prompt() + Console.Command + "\n");
        if (Console.Prompt() == "Source filename [" + Console.tftpFilename + "]? ") {
            if (string.IsNullOrEmpty(Console.Command)) {
                if (!string.IsNullOrEmpty(Console.tftpFilename)) {
                    Console.PromptSet = "Address or name of remote host []? ";
                } else {
                    Console.print("?File name not specified%Error parsing filename (Unknown error 0)\n");
                    Console.Mode = "exec";
                }
            } else {
                Console.tftpFilename = Console.Command.Trim().Split(' ')[0];
                Console.PromptSet = "Address or name of remote host []? ";
            }
        } else if (Console.Prompt() == "Address or name of remote host []? ") {
            if (string.IsNullOrEmpty(Console.Command)) {
                Console.print("?Host name or address not specified\n");
                Console.Mode = "exec";
            } else if (IPAddress.TryParse(Console.Command.Trim(), out serverIp)) {
                ipOrHostname = Console.Command.Trim().Split(' ')[0];
                Console.PromptSet = "Destination filename [" + Console.tftpFilename + "]? ";
            } else if (RouterConfig.runningConfig.HostnameToIp(Console.Command.Trim()) != null) {
                ipOrHostname = Console.Command.Trim().Split(' ')[0];
                serverIp = RouterConfig.runningConfig.HostnameToIp(Console.Command.Trim());
                Console.PromptSet = "Destination filename [" + Console.tftpFilename + "]? ";
            } else {
                Console.print("Translating \"" + Console.Command.Trim() + "\"...domain server (255.255.255.255)\n\n?Invalid host address or name\n%Error parsing filename (Invalid IP address or hostname)\n");
                Console.Mode = "exec";
            }
        } else if (Console.Prompt() == "Destination filename [" + Console.tftpFilename + "]? ") {
            string filename;
            if (string.IsNullOrEmpty(Console.Command)) {
                filename = Console.tftpFilename;
            } else {
                filename = Console.Command.Split(' ')[0];
            }
            bool hasIP = false;
            foreach (Ethernet ethernet in RouterConfig.runningConfig.E) {
                if (ethernet.Ip != null) {
                    hasIP = true;
                }
            }
            foreach (Serial serial in RouterConfig.runningConfig.Serial) {
                if (serial.Ip != null) {
                    hasIP = true;
                }
            }
            if (hasIP) { // an interface has an ip address
                RouteSimulatorResponse simResponse = RouteSimulator.tftp(serverIp.ToString());
                // Starts as an empty PC so the tftp check below has an object when the route fails
                // and no config is loaded.
                PC deviceConfiguration = new PC();
                if (simResponse.wasSuccesfull) {
                    // The destination config is cast to PC, so a successful route has to end at a
                    // PC's config.
                    deviceConfiguration = (PC)RouterConfig.Load("RunningConfig_" + simResponse.destinationDeviceName.Replace(": ", "_") + ".cjc", false);
                }
                if (simResponse.wasSuccesfull && deviceConfiguration.tftp) { // tftp server is live
                    // The filename is recorded in the server PC's flashTftpFiles and its config
                    // saved to file, which is where CopyTftpFlash later looks for it.
                    deviceConfiguration.flashTftpFiles.Add(filename);
                    deviceConfiguration.Save("RunningConfig_" + deviceConfiguration._DeviceName.Replace(": ", "_") + ".cjc");
                    Random x = new Random();
                    // The rate is a random 11796480 to 13100645 bytes per second and the time is
                    // the fixed size divided by it: 5571584 bytes at 12000000 bytes/s shows 0.464
                    // seconds.
                    decimal bypsec = x.Next(11796480, 13100646);
                    string bangs = string.Empty;
                    long bytes = 0;
                    int numOfCharacters = 0;
                    // Only the image name that matches the device type counts as present in flash;
                    // any other name prints an error and ends the dialog with no transfer shown.
                    if (RouterConfig.runningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Router && Console.tftpFilename == "c2600-i-mz.122-28.bin") {
                        bangs = bangs.Trim();
                        bytes = 5571584;
                    } else if (RouterConfig.runningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch && Console.tftpFilename == "c3560-advipservicesk9-mz.122-37.SE1.bin") {
                        bangs = bangs.Trim();
                        bytes = 8662192;
                    } else { // file is not in flash
                        Console.print("%Error opening flash:" + Console.tftpFilename + " (No such file or directory)\n");
                        Console.Mode = "exec";
                        Console.Command = string.Empty;
                        return;
                    }
                    // Eight groups of twenty '!' are printed one after another as progress.
                    for (int i = 0; i < 8; i++) {
                        bangs += " !!!!!!!!!!!!!!!!!!!!";
                    }
                    Console.delayPrint("\n", bangs.Trim().Split(' '), "\n\n" + bytes + " bytes copied in " + Math.Round(decimal.Divide(bytes, bypsec), 3) + " secs (" + bypsec + " bytes/sec)\n");
                    Console.Mode = "exec";
                } else { // Doesn't look like it's going to work, time out...
                    Console.delayPrint(string.Empty, new string[] { ".", ".", ".", "." }, ".\n%Error opening tftp://" + ipOrHostname + "/" + Console.tftpFilename + " (Timed out)\n", 3f);
                    Console.Mode = "exec";
                }
            } else { // we have no valid connections
                Console.print("%Error opening tftp://" + ipOrHostname + "/" + Console.tftpFilename+ " (Socket error)\n");
                Console.Mode = "exec";
            }
        }
        Console.Command = string.Empty;
    }
    /// <summary>
    /// Copies a file from a TFTP server into flash over up to five prompts: host, source filename,
    /// destination filename, an optional overwrite confirmation and the erase confirmation. The
    /// answers to the two confirmation prompts are not read, so any input moves on.
    /// </summary>
    public static void CopyTftpFlash() {
        Console.print(Console.Prompt() + Console.Command + "\n");
        if (Console.Prompt() == "Address or name of remote host []? ") {
            if (string.IsNullOrEmpty(Console.Command)) {
                Console.print("?Host name or address not specified\n");
                Console.Mode = "exec";
            } else if (IPAddress.TryParse(Console.Command.Trim(), out serverIp)) {
                ipOrHostname = Console.Command.Trim().Split(' ')[0];
                Console.PromptSet = "Source filename []? ";
            } else if (RouterConfig.runningConfig.HostnameToIp(Console.Command.Trim()) != null) {
                ipOrHostname = Console.Command.Trim().Split(' ')[0];
                serverIp = RouterConfig.runningConfig.HostnameToIp(Console.Command.Trim());
                Console.PromptSet = "Source filename []? ";
            } else {
                Console.print("Translating \"" + Console.Command.Trim() + "\"...domain server (255.255.255.255)\n\n?Invalid host address or name\n%Error parsing filename (Invalid IP address or hostname)\n");
                Console.Mode = "exec";
            }
        } else if (Console.Prompt() == "Source filename []? ") {
            if (string.IsNullOrEmpty(Console.Command)) {
                Console.print("?File name not specified%Error parsing filename (Unknown error 0)\n");
                Console.Mode = "exec";
            } else {
                Console.tftpFilename = Console.Command.Trim().Split(' ')[0];
                Console.PromptSet = "Destination filename [" + Console.tftpFilename + "]? ";
            }
        } else if (Console.Prompt() == "Destination filename [" + Console.tftpFilename + "]? ") {
            string filename;
            if (string.IsNullOrEmpty(Console.Command)) {
                filename = Console.tftpFilename;
            } else {
                filename = Console.Command.Split(' ')[0];
            }
            RouteSimulatorResponse simResponse = RouteSimulator.tftp(serverIp.ToString());
            PC deviceConfiguration = (PC)RouterConfig.Load("RunningConfig_" + simResponse.destinationDeviceName.Replace(": ", "_") + ".cjc", false);
            if (simResponse.wasSuccesfull && deviceConfiguration.tftp) { // tftp server is live
                // The source file must already be in the server PC's flashTftpFiles, which
                // CopyFlashTftp fills.
                if (!deviceConfiguration.flashTftpFiles.Contains(Console.tftpFilename)) {
                    Console.print("Accessing tftp://" + ipOrHostname + "/" + Console.tftpFilename + "...\n%Error opening tftp://" + ipOrHostname + "/" + Console.tftpFilename + " (No such file or directory)\n");
                    Console.Mode = "exec";
                    Console.Command = string.Empty;
                    return;
                }
                // also, if you already have an ios on the device, you need to overwrite... realism
                if ((RouterConfig.runningConfig._DeviceName.StartsWith("Router: ") && filename == "c2600-i-mz.122-28.bin") || (RouterConfig.runningConfig._DeviceName.StartsWith("Switch: ") && filename == "c3560-advipservicesk9-mz.122-37.SE1.bin")) {
                    Console.print("%Warning:There is a file already existing with this name\n");
                    Console.PromptSet = "Do you want to over write? [confirm]";
                } else {
                    Console.print("Accessing tftp://" + ipOrHostname + "/" + Console.tftpFilename + "...\n");
                    Console.PromptSet = "Erase flash: before copying? [confirm]";
                }
            } else { // Doesn't look like it's going to work, time out...
                Console.print("%Error opening tftp://" + ipOrHostname + "/" + Console.tftpFilename + " (Socket error)\n");
                Console.Mode = "exec";
            }
        } else if (Console.Prompt() == "Do you want to over write? [confirm]") {
            Console.print("Accessing tftp://" + ipOrHostname + "/" + Console.tftpFilename + "...\n");
            Console.PromptSet = "Erase flash: before copying? [confirm]";
        } else if (Console.Prompt() == "Erase flash: before copying? [confirm]") {
            Random x = new Random();
            decimal timetaken = x.Next(1000, 2000) / 1000;
            // Many "e" tokens that delayPrint shows one by one as erase progress.
            string[] es = "e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e e".Split(' ');
            Console.delayPrint("Accessing tftp://" + ipOrHostname + "/" + Console.tftpFilename + "...\n"
                , es, " ...erased\nErase of flash: complete\nLoading " + Console.tftpFilename + " from " + ipOrHostname + ": !!\n[OK - 425984 bytes]\n\nVerifying checksum...  OK (0xEAE)\n425984 bytes copied in " + Math.Round(timetaken, 3) + " secs (" + Math.Ceiling(decimal.Divide((decimal)425984, timetaken)) + " bytes/sec)\n");
            Console.Mode = "exec";
        }
        Console.Command = string.Empty;
    }

    /// <summary>
    /// Runs an exec command from another mode, as with a "do" prefix: the current mode is saved,
    /// "exec" is entered, Console.doing is set and Commands.Execute runs the given command. When
    /// the command leaves the console in "copy", "more" or "login" mode, which go on over later
    /// input, the mode and the doing flag are left as they are; otherwise both are restored at
    /// once.
    /// </summary>
    public static void doExec(string command) {
        Console.doPrompt = Console.Prompt() + "do ";
        Console.PMode = Console.Mode;
        Console.Mode = "exec";
        Console.doing = true;
        Console.Command = command;
        Commands.Execute();
        Console.doPrompt = null;
        Console.Command = string.Empty;
        switch (Console.Mode) {
            case "copy": break; // hand back to the console.
            case "more": case "login": break;
            default:
                Console.Mode = Console.PMode;
                Console.doing = false;
                break;
        }
    }
    /// <summary>
    /// The user on this console's own line, compared as line type plus number, is marked with "*".
    /// </summary>
    public static string showUsers () {
        string output = "    Line       User       Host(s)              Idle       Location" + "\n";

        foreach (User user in RouterConfig.runningConfig._ConnectedUsers) {
            if (user.Lin.Type + user.Lin.Number == Console.line) {
                output += "*";
            } else {
                output += " ";
            }
            output += user.Lin.NumberTrue.ToString().PadLeft(3, ' ') + " " + user.Lin.Type + " " + user.Lin.Number.ToString().PadRight(6, ' ') + user.Username.PadRight(11, ' ') + user.Host.PadRight(21, ' ') + user.IdleStr() + "   " + user.Location + "\n";
        }
        output += "  Interface    User               Mode         Idle     Peer Address" + "\n\n";
        return output;
    }
    /// <summary>
    /// Only links that list this device as conn[1] are shown, and the far end must be a router or
    /// switch with both interfaces up. Far details come from the far device's saved config; the
    /// platform and software text is fixed and chosen by whether the far end is a router.
    /// </summary>
    public static string showCdpEnt () {
        string output = string.Empty;
        foreach (string[] conn in Topology.connections) {
            bool isRouter = (conn[3].StartsWith("Router: ")) ? true : false;
            if (conn[1] != Console.deviceCon) {
                continue; // not connected to this device
            }
            if (!conn[3].StartsWith("Router") && !conn[3].StartsWith("Switch")) {
                continue;
                /* show cdp neighbors detail only shows for switches and routers */
            }
            RouterConfig runningConfigThere = RouterConfig.Load("RunningConfig_" + conn[3].Replace(": ", "_") + ".cjc", false);
            string cleanHostname = runningConfigThere.Switchname;
            Interface inter = runningConfigThere.getInterface(conn[4], conn[0]);
            Interface inter2 = RouterConfig.runningConfig.getInterface(conn[2], conn[0]);
            if (inter.Shut || inter2.Shut) {
                continue;
            }
            output += "-------------------------" +
            "\nDevice ID: " + cleanHostname +
            "\nEntry address(es):" +
            "\n  IP address: " + (inter.Ip != null ? inter.Ip.ToString() : string.Empty) +
            "\nPlatform: Cisco " + ((isRouter) ? "2650" : "3560") + ",  Capabilities: " + ((isRouter) ? "Router " : string.Empty) + "Switch IGMP" +
            "\nInterface: " + conn[0] + conn[2] + ",  Port ID (outgoing port): " + conn[0] + conn[4] +
            "\nHoldtime : 144 sec" +
            "\n" +
            "\nVersion :" +
            "\nCisco IOS Software, C" + ((isRouter) ? "2600" : "3560") + " Software (C" + ((isRouter) ? "2600" : "3560") + "-IPBASEK9-M), Version 12.4(13), RELEASE SOFTWARE (fc1)" +
            "\nTechnical Support: http://www.cisco.com/techsupport" +
            "\nCopyright (c) 1986-2007 by Cisco Systems, Inc." +
            "\nCompiled Thu 22-Feb-07 14:31 by prod_rel_team" +
            "\n" +
            "\nadvertisement version: 2" +
            "\nVTP Management Domain: ''" +
            "\n" +
            "\n";
        }
        if (string.IsNullOrEmpty(output)) {
            return "\n\n";
        }
        return output;
    }
    /// <summary>
    /// Same link selection as showCdpEnt; each row shows the far Switchname, the first three
    /// letters of the link type with the local and far ports, and a platform chosen by whether the
    /// far end is a router.
    /// </summary>
    public static string showCdpNei () {
        string output = string.Empty;
        foreach (string[] conn in Topology.connections) {
            bool isRouter = (conn[3].StartsWith("Router: ")) ? true : false;
            if (conn[1] != Console.deviceCon) {
                continue; // not connected to this device
            }
            if (!conn[3].StartsWith("Router") && !conn[3].StartsWith("Switch")) {
                continue;
                /* show cdp neighbors only shows switches and routers */
            }
            RouterConfig runningConfigThere = RouterConfig.Load("RunningConfig_" + conn[3].Replace(": ", "_") + ".cjc", false);
            string cleanHostname = runningConfigThere.Switchname;
            Interface inter = runningConfigThere.getInterface(conn[4], conn[0]);
            Interface inter2 = RouterConfig.runningConfig.getInterface(conn[2], conn[0]);
            if (inter.Shut || inter2.Shut) {
                continue;
            }
            output += cleanHostname.PadRight(17, ' ') +
            conn[0].ToString().Substring(0, 3) + " " + conn[2].PadRight(14, ' ') + " 144         R S I     " + ((isRouter) ? "2650" : "3560") + "      " + conn[0].ToString().Substring(0, 3) + " " + conn[4] + "\n";
        }
        if (string.IsNullOrEmpty(output)) {
            return "\n\n";
        }
        return output;
    }
    /// <summary>
    /// Each Hostname entry is [name, address].
    /// </summary>
    public static string ShowHosts () {
        string output = "Default domain is not set\n" +
                        "Name/address lookup uses domain service\n" +
                        "Name servers are 255.255.255.255\n" +
                        "Host                Flags      Age Type   Address(es)\n";
        foreach (string[] hostname in RouterConfig.runningConfig.Hostname) {
            output += hostname[0].ToString().PadRight(20, ' ') + "(perm, OK)  0   IP    " + hostname[1] + "\n";
        }
        return output;
    }
    public static bool PingLabCheck(string ip) {
        return RouteSimulator.ping(ip).wasSuccesfull;
    }
    /// <summary>
    /// Builds a MAC table on switches only; other devices get just the header. For each VLAN that
    /// logically exists with index up to 1001, it keeps the switch-to-switch links that carry the
    /// VLAN, finds the switches reachable over them, elects the root by lowest STP priority and
    /// then lowest _Mac text, and lists far interface MACs on the local ports that the root path or
    /// the tie-break rules give to this switch.
    /// </summary>
    public static string showMacAddressTable () {
        string output = "          Mac Address Table\n-------------------------------------------\n\nVlan    Mac Address       Type        Ports\n----    -----------       --------    -----\n";
        if (!RouterConfig.runningConfig._DeviceName.StartsWith("Switch: ")) {
            return output;
        }
        foreach (Vlan vlan in RouterConfig.runningConfig._Vlans) {
            if (!vlan.logicalExists || vlan.Index > 1001) {
                continue; /* Vlan does not exist or vlan1002+ */
            }
            // need to validate which connections are actually open first.
            List<ClassExtensions.StringArray> validConnections = new List<ClassExtensions.StringArray>();
            foreach (string[] conn in Topology.connections) {
                bool continueOverInner = false;
                // A link already accepted in either direction is skipped, so a link stored twice
                // counts once.
                foreach (string[] vc in validConnections) {
                    if (vc[0] == conn[0]) {
                        if ((vc[1] == conn[1] && vc[2] == conn[2] && vc[3] == conn[3] && vc[4] == conn[4])
                         || (vc[1] == conn[3] && vc[2] == conn[4] && vc[3] == conn[1] && vc[4] == conn[2])) {
                            continueOverInner = true;
                        }
                    }
                }
                if (continueOverInner) {
                    continue;
                }
                if (!conn[1].StartsWith("Switch: ") || !conn[3].StartsWith("Switch: ")) {
                    continue; /* device must be a switch */
                }
                RouterConfig runningConfig1 = RouterConfig.Load("RunningConfig_" + conn[1].Replace(": ", "_") + ".cjc", false);
                RouterConfig runningConfig3 = RouterConfig.Load("RunningConfig_" + conn[3].Replace(": ", "_") + ".cjc", false);
                // The VLAN must exist and logically exist on both switches.
                if (runningConfig1.getVlan(vlan.Index) == null || runningConfig3.getVlan(vlan.Index) == null || !runningConfig1.getVlan(vlan.Index).logicalExists || !runningConfig3.getVlan(vlan.Index).logicalExists) {
                    continue;/* Vlan does not exist on one of the 2 devices */
                }
                // FastEthernet links: both ports must be up, be switchports and have compatible
                // modes, that is trunk with trunk or trunk with dynamic auto in either order
                // whatever the VLAN, or both ports assigned to this VLAN with access or dynamic
                // auto on each side.
                if (conn[0] == Topology.ConnectionTypeFastEthernet) {
                    Ethernet local = runningConfig1.getE(Console.InterfaceIndexFromString(conn[2], "FastEthernet")), remote = runningConfig3.getE(Console.InterfaceIndexFromString(conn[4], "FastEthernet"));
                    if (local.Shut || remote.Shut) {
                        continue; /* interfaces are shut */
                    }
                    if (!local.Switchport || !remote.Switchport) {
                        continue; /* interfaces are not switchports */
                    }
                    // at this point, we know that the ports are both up, both switchports, and on the same network.
                    if ((local.SwitchportMode == "trunk" && remote.SwitchportMode == "trunk") ||
                        (local.SwitchportMode == "trunk" && remote.SwitchportMode == "dynamic auto") ||
                        (local.SwitchportMode == "dynamic auto" && remote.SwitchportMode == "trunk") ||
                        ((local.Vlan == vlan.Index && remote.Vlan == vlan.Index)
                        && ((local.SwitchportMode == "access" && remote.SwitchportMode == "access") ||
                            (local.SwitchportMode == "dynamic auto" && remote.SwitchportMode == "access") ||
                            (local.SwitchportMode == "access" && remote.SwitchportMode == "dynamic auto") ||
                            (local.SwitchportMode == "dynamic auto" && remote.SwitchportMode == "dynamic auto")))) {
                        validConnections.Add((ClassExtensions.StringArray)conn);
                    }
                }
                // GigabitEthernet links go through the same checks using getGE.
                if (conn[0] == Topology.ConnectionTypeGigEthernet) {
                    Ethernet local = runningConfig1.getGE(Console.InterfaceIndexFromString(conn[2], "GigabitEthernet")),
                             remote = runningConfig3.getGE(Console.InterfaceIndexFromString(conn[4], "GigabitEthernet"));
                    if (local.Shut || remote.Shut) {
                        continue; /* interfaces are shut */
                    }
                    if (!local.Switchport || !remote.Switchport) {
                        continue; /* interfaces are not switchports */
                    }
                    // at this point, we know that the ports are both up, both switchports, and on the same network.
                    if ((local.SwitchportMode == "trunk" && remote.SwitchportMode == "trunk") ||
                        (local.SwitchportMode == "trunk" && remote.SwitchportMode == "dynamic auto") ||
                        (local.SwitchportMode == "dynamic auto" && remote.SwitchportMode == "trunk") ||
                        ((local.Vlan == vlan.Index && remote.Vlan == vlan.Index)
                        && ((local.SwitchportMode == "access" && remote.SwitchportMode == "access") ||
                            (local.SwitchportMode == "dynamic auto" && remote.SwitchportMode == "access") ||
                            (local.SwitchportMode == "access" && remote.SwitchportMode == "dynamic auto") ||
                            (local.SwitchportMode == "dynamic auto" && remote.SwitchportMode == "dynamic auto")))) {
                        validConnections.Add((ClassExtensions.StringArray)conn);
                    }
                }
            }
            // We have a list of ports valid for the current vlan, so we know they are all up and compatable.
            //    then, determine a path to follow to determine backports.
            // First, work out the device with the 'root' (lowest priority).
            //    Make a list of all the connected devices:

            List<string> devices = new List<string>();
            List<string> buffer1 = new List<string>();
            // Breadth-first walk over the accepted links from this switch; devices ends up with
            // every switch reached, this one first.
            buffer1.Add(RouterConfig.runningConfig._DeviceName);
            while (buffer1.Count > 0) {
                // make list of connected routers
                List<string> tempDevices = new List<string>();
                for (int i = 0; i < buffer1.Count; i++) {
                    foreach (string[] conn in validConnections) {
                        if (conn[1] == buffer1[i] && !tempDevices.Contains(conn[3]) && !buffer1.Contains(conn[3]) && !devices.Contains(conn[3])) {
                            tempDevices.Add(conn[3]);
                        } else if (conn[3] == buffer1[i] && !tempDevices.Contains(conn[1]) && !buffer1.Contains(conn[1]) && !devices.Contains(conn[1])) {
                            tempDevices.Add(conn[1]);
                        }
                    }
                }
                // add the previous devices to the 'checked' list and store the new devices scanned in the 'devices' int
                foreach (string device in buffer1) {
                    devices.Add(device);
                }
                buffer1 = tempDevices;
            }
            // We have a list of devices connected, past and present, now determine either which device has the lowest primacy, or which has the lowest
            //    MAC address. there can't be a tie between the two, so we don't have to check beyond the MAC id.
            uint lowestPriority = vlan.stpPriority;
            // The election starts from this switch's own priority for the VLAN and its own _Mac;
            // another switch wins with a lower STPPriority, or an equal one and a _Mac that
            // compares lower as text.
            string lowestPriorityDevice = RouterConfig.runningConfig._DeviceName;

            RouterConfig runningConfigLowestDevice = RouterConfig.Load("RunningConfig_" + lowestPriorityDevice.Replace(": ", "_") + ".cjc", false);
            foreach (string d in devices) {
                RouterConfig tempTouterConfig = RouterConfig.Load("RunningConfig_" + d.Replace(": ", "_") + ".cjc", false);
                if (tempTouterConfig.getVlan(vlan.Index) != null) {
                    if (tempTouterConfig.getVlan(vlan.Index).STPPriority < lowestPriority || (tempTouterConfig.getVlan(vlan.Index).STPPriority == lowestPriority && string.Compare(tempTouterConfig._Mac, runningConfigLowestDevice._Mac) < 0)) {
                        // lower priority
                        lowestPriority = tempTouterConfig.getVlan(vlan.Index).STPPriority;
                        lowestPriorityDevice = d;
                        runningConfigLowestDevice = tempTouterConfig;
                    }
                }
            }
            // Now we have the lowest priority device, we also know the shortest path from that device to all the devices, and all the connections, so we 
            //     can work out the shortest path to the root from every device.
            string[] prepath = shortestPath(devices, validConnections, RouterConfig.runningConfig._DeviceName, lowestPriorityDevice);
            // prepath from shortestPath holds the cost from this switch to the root and, in [1],
            // the neighbor to go through first. The port toward that neighbor becomes
            // forwardingPort, preferring GigabitEthernet (cost 4) over FastEthernet (cost 19); a
            // GigabitEthernet port number is shifted by the number of E entries so both kinds
            // share one numbering.
            int lowestSTPPath = int.MaxValue;
            string forwardingPort = string.Empty;
            foreach (string[] conn in validConnections) {
                if (conn[1] == RouterConfig.runningConfig._DeviceName && conn[3] == prepath[1]) {
                    if (conn[0] == Topology.ConnectionTypeFastEthernet) {
                        if (lowestSTPPath > 19) {
                            lowestSTPPath = 19;
                            forwardingPort = parsePort(conn[2]).ToString() + "(FastEthernet" + conn[2] + ")";
                        }
                    } else if (conn[0] == Topology.ConnectionTypeGigEthernet) {
                        if (lowestSTPPath > 4) {
                            lowestSTPPath = 4;
                            forwardingPort = (parsePort(conn[2]) + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" + conn[2] + ")";
                        }
                    }
                } else if (conn[3] == RouterConfig.runningConfig._DeviceName && conn[1] == prepath[1]) {
                    if (conn[0] == Topology.ConnectionTypeFastEthernet) {
                        if (lowestSTPPath > 19) {
                            lowestSTPPath = 19;
                            forwardingPort = parsePort(conn[4]).ToString() + "(FastEthernet" + conn[4] + ")";
                        }
                    } else if (conn[0] == Topology.ConnectionTypeGigEthernet) {
                        if (lowestSTPPath > 4) {
                            lowestSTPPath = 4;
                            forwardingPort = (parsePort(conn[4]) + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" + conn[4] + ")";
                        }
                    }
                }
            }

            int[] connectionCounter = new int[4];
            int interCount = RouterConfig.runningConfig.E.Count;

            foreach (string[] conn in validConnections) {
                RouterConfig runningConfigLocal = RouterConfig.Load("RunningConfig_" + conn[1].Replace(": ", "_") + ".cjc", false),
                             runningConfigRemote = RouterConfig.Load("RunningConfig_" + conn[3].Replace(": ", "_") + ".cjc", false);
                // Each end's distance to the root is the cost part of shortestPath parsed as an
                // int; FastEthernet hops add 19 and GigabitEthernet hops 4, so two FastEthernet
                // hops give 38.
                int localeRouterStep = int.Parse(shortestPath(devices, validConnections, conn[1], lowestPriorityDevice)[0]),
                    remoteRouterStep = int.Parse(shortestPath(devices, validConnections, conn[3], lowestPriorityDevice)[0]);
                Interface localInter = runningConfigLocal.getInterface(conn[2], conn[0]), remoteInter = runningConfigRemote.getInterface(conn[4], conn[0]);
                // Four cases by link type and by which end is this switch; in every case the far
                // interface's MAC is listed against the local port.
                if (conn[0] == Topology.ConnectionTypeFastEthernet && conn[1] == RouterConfig.runningConfig._DeviceName) {
                    // locale first
                    Ethernet tempInter = RouterConfig.runningConfig.getE(Console.InterfaceIndexFromString(conn[2]));
                    string macAddress = "    " + remoteInter.mac.PadRight(18, ' ') + "DYNAMIC     " + conn[0].ToString().Substring(0, 2) + localInter.slotPortString(false) + "\n";
                    // The root port always lists the far MAC.
                    if (forwardingPort == parsePort(conn[2]).ToString() + "(FastEthernet" + conn[2] + ")") {
                        if (!output.Contains(macAddress)) {
                            output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                        }
                        connectionCounter[3]++;
                        continue;
                    }
                    // First determine the device with the least hops to the root
                    //      If it's the remote device, we're finished
                    //      if the local device and remote device have the same number of hops to the
                    //      root, the local device admits the frame anyway!
                    if (localeRouterStep > remoteRouterStep) {
                        connectionCounter[3]++;
                        continue;
                    }
                    if (localeRouterStep == remoteRouterStep) {
                        // On an equal cost, the side with the higher priority, or the higher _Mac
                        // on a tie, does not list the far MAC.
                        if (runningConfigLocal.getVlan(vlan.Index).STPPriority > runningConfigRemote.getVlan(vlan.Index).STPPriority || (runningConfigLocal.getVlan(vlan.Index).STPPriority == runningConfigRemote.getVlan(vlan.Index).STPPriority && string.Compare(runningConfigLocal._Mac, runningConfigRemote._Mac) > 0)) {
                            connectionCounter[3]++;
                            continue;
                        }
                    }
                    // Lines are compared without the VLAN number, so a MAC and port already
                    // printed under an earlier VLAN is not printed again.
                    if (!output.Contains(macAddress)) {
                        output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                    }
                    connectionCounter[3]++;
                } else if (conn[0] == Topology.ConnectionTypeGigEthernet && conn[1] == RouterConfig.runningConfig._DeviceName) {
                    Ethernet tempInter = RouterConfig.runningConfig.getGE(Console.InterfaceIndexFromString(conn[2], Topology.ConnectionTypeGigEthernet));
                    string macAddress = "    " + remoteInter.mac.PadRight(18, ' ') + "DYNAMIC     " + conn[0].ToString().Substring(0, 2) + localInter.slotPortString(false) + "\n";
                    if (forwardingPort == (parsePort(conn[2]) + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" + conn[2] + ")") {
                        if (!output.Contains(macAddress)) {
                            output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                        }
                        connectionCounter[3]++;
                        continue;
                    }
                    // First determine the device with the least hops to the root
                    //      If it's the remote device, we're finished
                    //      if the local device and remote device have the same number of hops to the
                    //      root, the local device admits the frame anyway!
                    if (localeRouterStep > remoteRouterStep) {
                        connectionCounter[3]++;
                        continue;
                    }
                    if (localeRouterStep == remoteRouterStep) {
                        if (runningConfigLocal.getVlan(vlan.Index).STPPriority > runningConfigRemote.getVlan(vlan.Index).STPPriority || (runningConfigLocal.getVlan(vlan.Index).STPPriority == runningConfigRemote.getVlan(vlan.Index).STPPriority && string.Compare(runningConfigLocal._Mac, runningConfigRemote._Mac) > 0)) {
                            connectionCounter[3]++;
                            continue;
                        }
                    }
                    if (!output.Contains(macAddress)) {
                        output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                    }
                    connectionCounter[3]++;
                } else if (conn[0] == Topology.ConnectionTypeFastEthernet && conn[3] == RouterConfig.runningConfig._DeviceName) {
                    // switch the locals and remotes
                    Ethernet tempInter = RouterConfig.runningConfig.getE(Console.InterfaceIndexFromString(conn[2]));
                    // Here this switch is conn[3], so the roles flip: the MAC comes from the
                    // conn[1] interface and the port from the conn[3] interface.
                    string macAddress = "    " + localInter.mac.PadRight(18, ' ') + "DYNAMIC     " + conn[0].ToString().Substring(0, 2) + remoteInter.slotPortString(false) + "\n";
                    if (forwardingPort == parsePort(conn[4]).ToString() + "(FastEthernet" + conn[4] + ")") {
                        if (!output.Contains(macAddress)) {
                            output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                        }
                        connectionCounter[3]++;
                        continue;
                    }
                    // First determine the device with the least hops to the root
                    //      If it's the remote device, we're finished
                    //      if the local device and remote device have the same number of hops to the
                    //      root, the local device admits the frame anyway!
                    if (remoteRouterStep > localeRouterStep) {
                        connectionCounter[3]++;
                        continue;
                    }
                    if (remoteRouterStep == localeRouterStep) {
                        if (runningConfigRemote.getVlan(vlan.Index).STPPriority > runningConfigLocal.getVlan(vlan.Index).STPPriority || (runningConfigRemote.getVlan(vlan.Index).STPPriority == runningConfigLocal.getVlan(vlan.Index).STPPriority && string.Compare(runningConfigRemote._Mac, runningConfigLocal._Mac) > 0)) {
                            connectionCounter[3]++;
                            continue;
                        }
                    }
                    if (!output.Contains(macAddress)) {
                        output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                    }
                    connectionCounter[3]++;
                } else if (conn[0] == Topology.ConnectionTypeGigEthernet && conn[3] == RouterConfig.runningConfig._DeviceName) {
                    // switch the locals and remotes
                    Ethernet tempInter = RouterConfig.runningConfig.getGE(Console.InterfaceIndexFromString(conn[2], Topology.ConnectionTypeGigEthernet));
                    string macAddress = "    " + localInter.mac.PadRight(18, ' ') + "DYNAMIC     " + conn[0].ToString().Substring(0, 2) + remoteInter.slotPortString(false) + "\n";
                    if (forwardingPort == (parsePort(conn[4]) + RouterConfig.runningConfig.E.Count).ToString() + "(GigabitEthernet" + conn[4] + ")") {
                        if (!output.Contains(macAddress)) {
                            output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                        }
                        connectionCounter[3]++;
                        continue;
                    }
                    // First determine the device with the least hops to the root
                    //      If it's the remote device, we're finished
                    //      if the local device and remote device have the same number of hops to the
                    //      root, the local device admits the frame anyway!
                    if (remoteRouterStep > localeRouterStep) {
                        connectionCounter[3]++;
                        continue;
                    }
                    if (remoteRouterStep == localeRouterStep) {
                        if (runningConfigRemote.getVlan(vlan.Index).STPPriority > runningConfigLocal.getVlan(vlan.Index).STPPriority || (runningConfigRemote.getVlan(vlan.Index).STPPriority == runningConfigLocal.getVlan(vlan.Index).STPPriority && string.Compare(runningConfigRemote._Mac, runningConfigLocal._Mac) > 0)) {
                            connectionCounter[3]++;
                            continue;
                        }
                    }
                    if (!output.Contains(macAddress)) {
                        output += vlan.Index.ToString().PadLeft(4, ' ') + macAddress;
                    }
                    connectionCounter[3]++;
                }
            }  // connections
        } // vlans
        return output;
    }
    /// <summary>
    /// One row per interface from getAllInterfaces(true), then one per Vlan that exists. OK? is
    /// always YES, Method is "manual" with an address and "unset" without, status comes from
    /// StateUpAdmin and protocol from StateUp.
    /// </summary>
    public static string showIpIntBrief () {
        string output = "Interface              IP-Address      OK? Method Status                Protocol\n";
        List<string> intNames = new List<string>();
        List<Interface> runningConfigInters = RouterConfig.runningConfig.getAllInterfaces(true);
        foreach (Interface inter in RouterConfig.runningConfig.getAllInterfaces(true)) {
            output += (inter.Type + inter.slotPortString(true)).PadRight(23, ' ') + (inter.Ip != null ? inter.Ip.ToString() : "unassigned").PadRight(16, ' ') + "YES " + ((inter.Ip != null) ? "manual" : "unset").PadRight(7, ' ') + inter.StateUpAdmin().PadRight(22, ' ') + (inter.StateUp() ? "up" : "down") + "\n";
        }
        foreach (Vlan vlan in RouterConfig.runningConfig._Vlans) {
            if (vlan.exists) {
                output += "Vlan" + vlan.Index.ToString().PadRight(19, ' ') + (vlan.Ip != null ? vlan.Ip.ToString() : "unassigned").PadRight(16, ' ') + "YES " + ((vlan.Ip != null) ? "manual" : "unset").PadRight(7, ' ') + vlan.StateUpAdmin().PadRight(22, ' ') + (vlan.StateUp() ? "up" : "down") + "\n";
            }
        }
        return output;
    }
    /// <summary>
    /// Lists the Ethernet entries of E, then GE, then Serial interfaces that have IPv6 addresses: a
    /// "[admin/line]" state from Shut and StateUp, the link-local address, then each address, all
    /// in uppercase.
    /// </summary>
    public static string showIpv6IntBrief () {
        string output = string.Empty;
        foreach (Ethernet eth in RouterConfig.runningConfig.E) {
            if (eth.Ipv6.Count > 0) {
                output += "FastEthernet" + eth.slotPortString(false).PadRight(15, ' ') + (eth.Shut ? "[down/":"[up/") + (eth.StateUp() ? "up":"down") + "]" + "\n    " + eth.Ipv6LocalLink.ToString().ToUpper() + "\n";
                foreach (IPAddress add in eth.Ipv6) {
                    output += "    " + add.ToString().ToUpper() + "\n";
                }
            }
        }
        foreach (Ethernet eth in RouterConfig.runningConfig.GE) {
            if (eth.Ipv6.Count > 0) {
                output += "GigabitEthernet" + eth.slotPortString(false).PadRight(15, ' ') + (eth.Shut ? "[down/" : "[up/") + (eth.StateUp() ? "up" : "down") + "]" + "\n    " + eth.Ipv6LocalLink.ToString().ToUpper() + "\n";
                foreach (IPAddress add in eth.Ipv6) {
                    output += "    " + add.ToString().ToUpper() + "\n";
                }
            }
        }
        foreach (Serial ser in RouterConfig.runningConfig.Serial) {
            if (ser.Ipv6.Count > 0) {
                output += "Serial" + ser.slotPortString(false).PadRight(15, ' ') + (ser.Shut ? "[down/" : "[up/") + (ser.StateUp() ? "up" : "down") + "]" + "\n    " + ser.Ipv6LocalLink.ToString().ToUpper() + "\n";
                foreach (IPAddress add in ser.Ipv6) {
                    output += "    " + add.ToString().ToUpper() + "\n";
                }
            }
        }
        return output;
    }
    /// <summary>
    /// Lists this device's trunk links in four tables. A link counts when both interfaces exist and
    /// are up and at least one end is in "trunk" mode; a local end not in trunk mode is shown as
    /// auto. Returns an empty string when no link qualifies.
    /// </summary>
    public static string shIntTrunk () {
        string portOutput = "Port        Mode         Encapsulation  Status        Native vlan\n",
               allowedPorts = "Port        Vlans allowed on trunk\n",
               activePorts = "Port        Vlans allowed and active in management domain\n",
               forwardingPorts = "Port        Vlans in spanning tree forwarding state and not pruned\n";
        bool allNotTrunk = true;

        List<int> existingVlans = new List<int>();
        Dictionary<int, List<string>[]> spanningTreeLists = new Dictionary<int, List<string>[]>();
        // VLANs 1 to 1000 that logically exist, with each one's spanning-tree lists read once up
        // front.
        for (int i = 1; i < 1001; i++) {
            if (RouterConfig.runningConfig.getVlan(i).logicalExists) {
                existingVlans.Add(i);
                spanningTreeLists.Add(i, RouterConfig.runningConfig.getVlan(i).SpanningTreeLists());
            }
        }

        foreach (string[] conn in Topology.ConnectionsOfTypeToDevice(Topology.ConnectionTypeAny, RouterConfig.runningConfig._DeviceName, true)) {
            RouterConfig runningConfigRemote
                = conn[1] == RouterConfig.runningConfig._DeviceName ?
                    RouterConfig.Load("RunningConfig_" + Topology.cleanDeviceName(conn[3]).Replace(": ", "_") + ".cjc", false) :
                    RouterConfig.Load("RunningConfig_" + Topology.cleanDeviceName(conn[1]).Replace(": ", "_") + ".cjc", false);
            Interface localInterface = RouterConfig.runningConfig.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[2] : conn[4], conn[0]),
                      remoteInterface = runningConfigRemote.getInterface(conn[1] == RouterConfig.runningConfig._DeviceName ? conn[4] : conn[2], conn[0]);
            if (localInterface == null || remoteInterface == null || localInterface.Shut || remoteInterface.Shut) { // down interface
                continue;
            }
            if (localInterface.SwitchportMode != "trunk" && remoteInterface.SwitchportMode != "trunk") {
                continue; // isn't a trunk
            }
            allNotTrunk = false;
            portOutput += conn[0].ToString().Substring(0, 2) + localInterface.slotPortString(false).PadRight(10, ' ')
                + ((localInterface.SwitchportMode == "trunk") ? "on           802.1q         trunking      1\n" : "auto         n-802.1q       trunking      1\n");

            allowedPorts += conn[0].ToString().Substring(0, 2) + localInterface.slotPortString(false).PadRight(10, ' ')
                + "1-1005\n";

            activePorts += conn[0].ToString().Substring(0, 2) + localInterface.slotPortString(false).PadRight(10, ' ');
            // Every existing VLAN is listed as active on every trunk, and the allowed range is
            // always the fixed "1-1005".
            foreach (int i in existingVlans) {
                activePorts += i.ToString() + ",";
            }
            activePorts = activePorts.TrimEnd(',') + "\n";

            forwardingPorts += conn[0].ToString().Substring(0, 2) + localInterface.slotPortString(false).PadRight(10, ' ');
            foreach (int i in existingVlans) {
                List<string>[] lists = spanningTreeLists[i];
                // A VLAN counts as forwarding on this trunk when the interface's type plus
                // slot/port name is in its first or second spanning-tree list.
                if (lists[0].Contains(localInterface.Type + localInterface.slotPortString(false)) || lists[1].Contains(localInterface.Type + localInterface.slotPortString(false))) {
                    forwardingPorts += i + ",";
                }
            }
            // If no VLAN was added the row still ends with its port prefix, so "none" is written.
            if (forwardingPorts.EndsWith(conn[0].ToString().Substring(0, 2) + localInterface.slotPortString(false).PadRight(10, ' '))) {
                forwardingPorts += "none";
            }
            forwardingPorts = forwardingPorts.TrimEnd(',') + "\n";
        }
        if (!allNotTrunk) {
            return portOutput + "\n" + allowedPorts + "\n" + activePorts + "\n" + forwardingPorts;
        }
        return string.Empty;
    }

    /// <summary>
    /// Turns RouteSimulator.ping's result into the word "Successful" or "Failed".
    /// </summary>
    public static string PingFromPC (string ipString) {
        if (RouteSimulator.ping(ipString).wasSuccesfull) {
            return "Successful";
        } else {
            return "Failed";
        }
    }
    /// <summary>
    /// Only type "line" is handled. For the connected user whose NumberTrue equals lineNumber it
    /// refuses the console's own line; otherwise, on that user's device, it clears the typed
    /// command, removes the default session, appends a closed-connection notice, resets _telnetInto
    /// to four empty strings and saves both files. The user is then removed and its line freed. Any
    /// other type, or no match, still prints " [OK]" and returns true.
    /// </summary>
    public static bool ClearLine (string type, int lineNumber) {
        User userToRemove = null;
        if (type == "line") {
            // The user is removed only after the loop, so ConnectedUsers is not changed while it
            // is being enumerated; with several matches the last one is removed.
            foreach (User user in RouterConfig.runningConfig.ConnectedUsers) {
                if ((type == "line" && user.Lin.NumberTrue == lineNumber) || (type == "vty" && user.Lin.Type == "vty" && user.Lin.Number == lineNumber)) {
                    userToRemove = user;
                    if (Console.line == user.Lin.Type + user.Lin.Number) {
                        Console.print("% Not allowed to clear current line [OK]\n");
                        return false;
                    }

                    RouterConfig runningConfig2 = RouterConfig.Load("RunningConfig_" + user.Device.Replace(": ", "_")
                        + ".cjc", false);
                    ConsoleCurrent cur = ConsoleCurrent.Load("console_" + user.Device.Replace(": ", "_") + ".cjc");
                    cur._command = string.Empty;
                    // If no session is marked Default, Remove is given this new Session and
                    // removes nothing, and the notice shows that session's Host.
                    Session replaceDefault = new Session();
                    foreach (Session s in cur._sessions) {
                        if (s.Default) {
                            replaceDefault = s;
                        }
                    }
                    cur._sessions.Remove(replaceDefault);
                    cur._conOut += "\n\n[Connection to "
                        + replaceDefault.Host + " closed by foreign host]\n";
                    cur._telnetInto = new string[] { };
                    cur._telnetInto = new string[] { string.Empty, string.Empty, string.Empty, string.Empty };
                    runningConfig2.Save("RunningConfig_" + user.Device.Replace(": ", "_") + ".cjc");
                    cur.Save("console_" + user.Device.Replace(": ", "_") + ".cjc");
                }
            }
        }
        if (userToRemove != null) {
            // The line to free is looked up by the removed user's line number and type.
            RouterConfig.runningConfig.getLine(userToRemove.Lin.Number, userToRemove.Lin.Type).inUse = false;
            RouterConfig.runningConfig.ConnectedUsers.Remove(userToRemove);
        }
        Console.print(" [OK]\n");
        return true;
    }
    /// <summary>
    /// Prints each translation so that [2]:[3] falls under Inside global and [0]:[1] under Inside
    /// local; the outside columns are fixed text. No translations gives two newlines.
    /// </summary>
    public static string ShowTrans () {
        string output = string.Empty;
        if (RouterConfig.runningConfig._Nat != null) {
            foreach (Nat nat in RouterConfig.runningConfig._Nat) {
                foreach (string[] translate in nat.Translations) {
                    output += "tcp " + translate[2] + ":" + translate[3] + "  " + translate[0] + ":" + translate[1] + "  171.16.10.1:23     171.16.10.1:23\n";
                }
            }
        }
        if (string.IsNullOrEmpty(output)) {
            return "\n\n";
        }
        return "Pro  Inside global     Inside local       Outside local      Outside global\n" + output;
    }
    public static string getNatRun() {
        return getNatRun("running-config");
    }
    /// <summary>
    /// Pool lines first, then each source list joined with spaces. The final newline is trimmed,
    /// and an empty result becomes "!".
    /// </summary>
    public static string getNatRun(string config) {
        RouterConfig router = null;
        if (config == "running-config") {
            router = RouterConfig.runningConfig;
        } else if (config == "startup-config") {
            router = RouterConfig.startupConfig;
        }
        string output = string.Empty;
        foreach (Nat nat in router._Nat) {
            output += "ip nat pool " + nat.Name + " " + nat.Start.ToString() + " " + nat.End.ToString() + " netmask " + nat.Netmask.ToString() + "\n";
        }
        foreach (string[] sources in router._SourceLists) {
            foreach (string i in sources) {
                output += i + " ";
            }
            output = output.TrimEnd(' ') + "\n";
        }
        if (!string.IsNullOrEmpty(output)) {
            return output.TrimEnd('\n');
        } else {
            return "!";
        }
    }
    public static string getAclRun () {
        return getAclRun("running-config");
    }
    /// <summary>
    /// One "access-list" line per entry, with the entry's tokens after the list name; an empty
    /// result becomes "!".
    /// </summary>
    public static string getAclRun(string config) {
        RouterConfig router = null;
        if (config == "running-config") {
            router = RouterConfig.runningConfig;
        } else if (config == "startup-config") {
            router = RouterConfig.startupConfig;
        }
        string output = string.Empty;
        foreach (AccessList aList in router.Acls) {
            foreach (string[] entry in aList.Entries) {
                output += "access-list " + aList.Name;
                foreach (string i in entry) {
                    output += " " + i;
                }
                output += "\n";
            }
        }
        if (!string.IsNullOrEmpty(output)) {
            return output.TrimEnd('\n');
        } else {
            return "!";
        }
    }
    /// <summary>
    /// Fixed text: "all" returns the per-VLAN detail and any other argument the summary.
    /// </summary>
    public static string ShowSpanningTreeVlan_NXCheat (string vlan) {
        if (vlan == "all") {
            return "VLAN0001\n  Spanning tree enabled protocol rstp\n  Root ID    Priority    32769\n             Address     0026.9823.7c41\n             Cost        4\n             Port        415 (Ethernet3/31)\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\n  Bridge ID  Priority    32769  (priority 32768 sys-id-ext 1)\n             Address     0026.9823.7c44\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\nInterface        Role Sts Cost      Prio.Nbr Type\n---------------- ---- --- --------- -------- --------------------------------\nEth3/31          Root FWD 4         128.415  P2p \nEth3/32          Altn BLK 4         128.416  P2p \nEth3/33          Altn BLK 4         128.417  P2p \nEth3/34          Altn BLK 4         128.418  P2p \nEth3/35          Altn BLK 4         128.419  P2p \nEth3/36          Altn BLK 4         128.420  P2p \nEth3/37          Altn BLK 4         128.421  P2p \nEth3/38          Altn BLK 4         128.422  P2p \n\n\nVLAN0010\n  Spanning tree enabled protocol rstp\n  Root ID    Priority    32778\n             Address     0026.9823.7c44\n             This bridge is the root\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\n  Bridge ID  Priority    32778  (priority 32768 sys-id-ext 10)\n             Address     0026.9823.7c44\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\nInterface        Role Sts Cost      Prio.Nbr Type\n---------------- ---- --- --------- -------- --------------------------------\nEth3/31          Desg FWD 4         128.415  P2p \nEth3/32          Desg FWD 4         128.416  P2p \nEth3/33          Desg FWD 4         128.417  P2p \nEth3/34          Desg FWD 4         128.418  P2p \nEth3/35          Desg FWD 4         128.419  P2p \nEth3/36          Desg FWD 4         128.420  P2p \nEth3/37          Desg FWD 4         128.421  P2p \nEth3/38          Desg FWD 4         128.422  P2p \n\n\nVLAN0020\n  Spanning tree enabled protocol rstp\n  Root ID    Priority    32788\n             Address     0026.9823.7c44\n             This bridge is the root\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\n  Bridge ID  Priority    32788  (priority 32768 sys-id-ext 20)\n             Address     0026.9823.7c44\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\nInterface        Role Sts Cost      Prio.Nbr Type\n---------------- ---- --- --------- -------- --------------------------------\nEth3/31          Desg FWD 4         128.415  P2p \nEth3/32          Desg FWD 4         128.416  P2p \nEth3/33          Desg FWD 4         128.417  P2p \nEth3/34          Desg FWD 4         128.418  P2p \nEth3/35          Desg FWD 4         128.419  P2p \nEth3/36          Desg FWD 4         128.420  P2p \nEth3/37          Desg FWD 4         128.421  P2p \nEth3/38          Desg FWD 4         128.422  P2p \n\n\nVLAN0030\n  Spanning tree enabled protocol rstp\n  Root ID    Priority    32798\n             Address     0026.9823.7c44\n             This bridge is the root\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\n  Bridge ID  Priority    32798  (priority 32768 sys-id-ext 30)\n             Address     0026.9823.7c44\n             Hello Time  2  sec  Max Age 20 sec  Forward Delay 15 sec\n\nInterface        Role Sts Cost      Prio.Nbr Type\n---------------- ---- --- --------- -------- --------------------------------\nEth3/31          Desg FWD 4         128.415  P2p \nEth3/32          Desg FWD 4         128.416  P2p \nEth3/33          Desg FWD 4         128.417  P2p  \nEth3/34          Desg FWD 4         128.418  P2p \nEth3/35          Desg FWD 4         128.419  P2p \nEth3/36          Desg FWD 4         128.420  P2p \nEth3/37          Desg FWD 4         128.421  P2p \nEth3/38          Desg FWD 4         128.422  P2p\n";
        }
        return "Switch is in rapid-pvst mode \nRoot bridge for: VLAN0010, VLAN0020, VLAN0030\nPort Type Default                        is disable\nEdge Port [PortFast] BPDU Guard Default  is disabled\nEdge Port [PortFast] BPDU Filter Default is disabled\nBridge Assurance                         is enabled\nLoopguard Default                        is disabled\nPathcost method used                     is short\nSTP-Lite                                 is enabled\n\nName                   Blocking Listening Learning Forwarding STP Active\n---------------------- -------- --------- -------- ---------- ----------\nVLAN0001                     7         0        0          1          8\nVLAN0010                     0         0        0          8          8\nVLAN0020                     0         0        0          8          8\nVLAN0030                     0         0        0          8          8\n---------------------- -------- --------- -------- ---------- ----------\n4 vlans                      7         0        0         25         32\n";
    }
    /// <summary>
    /// For "all", a VLAN is shown when isNXOS and it exists, or when it logically exists below 1002
    /// and either the simulator is not isIOS or the device is a switch. "summary" returns a fixed
    /// all-zero table on routers and otherwise totals the summary line of each VLAN. Anything else
    /// is parsed as one VLAN number, so non-numeric text throws.
    /// </summary>
    public static string ShowSpanningTreeVlan(string vlans) {
        string output = string.Empty;
        if(vlans == "all"){
            foreach (Vlan vlan in RouterConfig.runningConfig._Vlans) {
                if ((SimulatorInfo.CurrentSimulator().isNXOS && vlan.exists)
                    || (vlan.logicalExists && vlan.Index < 1002 && (!SimulatorInfo.CurrentSimulator().isIOS || (RouterConfig.runningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch && vlan.logicalExists)))) {
                    output += vlan.showSpanningTree(false) + "\n";
                }
            }
            return output.TrimEnd('\n');
        } else if(vlans == "summary"){
            if (RouterConfig.runningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Router) {
                return "Root bridge for: none.\nPortFast BPDU Guard is disabled\nUplinkFast is disabled\nBackboneFast is disabled\n\nName                 Blocking Listening Learning Forwarding STP Active\n-------------------- -------- --------- -------- ---------- ----------\n               Total 0        0         0        0          0\n";
            }
            //              blocking, listening, learning, forwarding, active
            int[] summaryCount = new int[5];
            List<string> allVlans = new List<string>();
            string rootBridge = string.Empty;
            foreach (Vlan vlan in RouterConfig.runningConfig._Vlans) {
                if (vlan.logicalExists && vlan.Index < 1002) { 
                    string specVlan = vlan.showSpanningTree(true);
                    // Summary line tokens are the name, blocking, listening, learning, forwarding,
                    // active and, for a root VLAN, "\nroot"; splitting on spaces only keeps that
                    // newline joined to "root".
                    string[] parts = specVlan.Trim().Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                    summaryCount[0] += int.Parse(parts[1]);
                    summaryCount[1] += int.Parse(parts[2]);
                    summaryCount[2] += int.Parse(parts[3]);
                    summaryCount[3] += int.Parse(parts[4]);
                    summaryCount[4] += int.Parse(parts[5]);
                    if (parts.Length == 7 && parts[6] == "\nroot") {
                        rootBridge += " " + parts[0];
                    }
                    // Trimming the characters r, o, t and space from the end removes a trailing
                    // "root" and spaces; the newline before it stops the trim, so the row keeps
                    // its line break.
                    allVlans.Add(specVlan.TrimEnd(new char[] { 'r', 'o', 'o', 't', ' ' }));
                }
            }
            output           = "Switch is in pvst mode\nRoot bridge for:" + rootBridge + "\nExtended system ID           is enabled\nPortfast Default             is disabled\nPortFast BPDU Guard Default  is disabled\nPortfast BPDU Filter Default is disabled\nLoopguard Default            is disabled\nEtherChannel misconfig guard is disabled\nUplinkFast                   is disabled\nBackboneFast                 is disabled\nConfigured Pathcost method used is short\n\nName                   Blocking Listening Learning Forwarding STP Active\n---------------------- -------- --------- -------- ---------- ----------\n";
            foreach(string vlan in allVlans) {
                output += vlan;
            }
            // Totals row: "<n> vlans" padded to 23, then each sum right-aligned in its column.
            output          += "---------------------- -------- --------- -------- ---------- ----------\n" + (allVlans.Count.ToString() + " vlans").PadRight(23, ' ') + summaryCount[0].ToString().PadLeft(7, ' ') + "  " + summaryCount[1].ToString().PadLeft(8, ' ') + "  " + summaryCount[2].ToString().PadLeft(7, ' ') + "  " + summaryCount[3].ToString().PadLeft(9, ' ') + "  " + summaryCount[4].ToString().PadLeft(9, ' ') + "\n";
            return output;
        } else{
            return RouterConfig.runningConfig.getVlan(int.Parse(vlans)).showSpanningTree();
        }
    }
    /// <summary>
    /// Accepts a single VLAN number only; a range or list fails int.TryParse and returns false, as
    /// does an unknown VLAN.
    /// </summary>
    public static bool setStpPriority (string vlans, uint priority) {
        int indexo = 0;
        if (int.TryParse(vlans, out indexo) && RouterConfig.runningConfig.getVlan(indexo) != null) {
            RouterConfig.runningConfig.getVlan(indexo).STPPriority = priority;
            return true;
        }
        return false;
    }
    // shortest path cost using Dijkstra's algorithm
    public static string[] shortestPath (List<string> devices, List<ClassExtensions.StringArray> connections, string startDevice, string endDevice) {
        // Indexes devices in list order, and a duplicate name makes Dictionary.Add throw before
        // the try. Each link sets a symmetric weight: 19 for FastEthernet, 4 for GigabitEthernet,
        // int.MaxValue for other types, while unlinked pairs keep 0. Both ends of every link must
        // be in devices or the indexer throws. The result is {cost to endDevice as text, first
        // device after startDevice}, or null on an ArgumentException in the try,
        // ArgumentNullException from int.Parse included.
        int index = 0;
        Dictionary<string, int> hostIndex = new Dictionary<string, int>();
        foreach (string device in devices) {
            hostIndex.Add(device, index);
            index++;
        }
        double[,] graph = new double[index, index];
        foreach (string[] conn in connections) {
            int adjacency = int.MaxValue;
            if (conn[0] == Topology.ConnectionTypeFastEthernet) {
                adjacency = 19;
            } else if (conn[0] == Topology.ConnectionTypeGigEthernet) {
                adjacency = 4;
            }
            graph[hostIndex[conn[1]], hostIndex[conn[3]]] = adjacency;
            graph[hostIndex[conn[3]], hostIndex[conn[1]]] = adjacency;
        }
        try {
            Dijkstra path = new Dijkstra(graph, hostIndex[startDevice]);
            double[] total = path.dist;
            string[] returnPath = path.path;
            // Walks back from the end: with the path A, B, C from start A to end C, the
            // predecessor of C is B and that of B is A, so firstHop ends as B.
            int firstHop = int.Parse(returnPath[hostIndex[endDevice]]);
            int predecessor = firstHop;
            string endDevicePath = endDevice;
            // Steps back through the predecessors until the next one is the start or -1. firstHop
            // then holds the hop next to the start. When the end is one hop away, or cannot be
            // reached, the end device itself is returned as the next hop.
            while (predecessor != hostIndex[startDevice] && predecessor != -1) {
                firstHop = predecessor;
                predecessor = int.Parse(returnPath[predecessor]);
            }
            return new string[] { total[hostIndex[endDevice]].ToString(), firstHop == hostIndex[startDevice] || firstHop == -1 ? endDevice : hostIndex.keyForValue(firstHop) };
        } catch (ArgumentException) {
        }

        return null;
    }
    /// <summary>
    /// The summary header's group and aggregator counts are fixed at 1; each existing port channel
    /// then adds its own text for the requested version.
    /// </summary>
    public static string showEtherchannelPortChannel(string version) {
        string output = string.Empty;
        if (version == "summary") {
            output += "Flags:  D - down        P - in port-channel\n        I - stand-alone s - suspended\n        H - Hot-standby (LACP only)\n        R - Layer3      S - Layer2\n        U - in use      f - failed to allocate aggregator\n        u - unsuitable for bundling\n        w - waiting to be aggregated\n        d - default port\n\nNumber of channel-groups in use: 1\nNumber of aggregators:           1\n\nGroup  Port-channel  Protocol    Ports\n\n------+-------------+-----------+----------------------------------\n";
        }
        foreach (PortChannel pChannel in RouterConfig.runningConfig._PortChannels) {
            if (pChannel.exists) {
                output += pChannel.showEtherchannel(version);
            }
        }
        return output;
    }
    /// <summary>
    /// Collects the up subinterfaces with a DLCI above 0 as [DLCI, type plus slot/port, PVC text],
    /// sorts them by DLCI as a number, then prints them grouped under each Serial interface in
    /// Serial order, with a header whenever the interface changes.
    /// </summary>
    public static string ShowFrameRelayPvc() {
        List<ClassExtensions.StringArray> contennts = new List<ClassExtensions.StringArray>();
        string output = string.Empty;
        foreach (Interface ser in RouterConfig.runningConfig._SubS) {
            if (ser.Shut || ser.intDlci <= 0) {
                continue;
            }
            contennts.Add((ClassExtensions.StringArray)new string[] { ser.intDlci.ToString(), ser.Type + ser.Slot.ToString() + "/" + ser.Port.ToString(), ser.ShowFrameRelayPvc() });
        }
        string[][] sortedContents = ClassExtensions.StringArray.ConvertToStringDoubleArray(contennts);
        sorter sortingComparer = new sorter();
        sortingComparer.sortingRow = 0;
        Array.Sort<object[]>(sortedContents, sortingComparer.Compare);
        string previousInterface = string.Empty;
        foreach (Serial ser in RouterConfig.runningConfig.Serial) {
            foreach (string[] content in sortedContents) {
                if (content[1] != ser.Type + ser.slotPortString(false)) {
                    continue;
                }
                if (content[1] != previousInterface) {
                    previousInterface = content[1];
                    output += "PVC Statistics for interface " + content[1] + " (Frame Relay DTE)\n\n";
                }
                output += content[2];
            }
        }
        return output;
    }
    /// <summary>
    /// Fixed listing chosen by device type; other types return an empty string.
    /// </summary>
    public static string ShowFlash() {
        if (RouterConfig.runningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Switch) {
            return "System flash directory:\nFile  Length   Name/status\n  1   8662192  c3560-advipservicesk9-mz.122-37.SE1.bin\n[8662192 bytes used, 55354192 available, 64016384 total]\n63488K bytes of processor board System flash (Read/Write)\n";
        }
        if (RouterConfig.runningConfig.getNetworkDeviceType() == RouterConfig.NetworkDeviceType.Router) {
            return "System flash directory:\nFile  Length   Name/status\n  1   5571584  c2600-i-mz.122-28.bin\n[5571584 bytes used, 58444800 available, 64016384 total]\n63488K bytes of processor board System flash (Read/Write)\n";
        }
        return string.Empty;
    }
    /// <summary>
    /// Fixed text chosen by the "Switch: " or "Router: " prefix of the device name; other names
    /// return an empty string.
    /// </summary>
    public static string ShowVersion() {
        if (RouterConfig.runningConfig._DeviceName.StartsWith("Switch: ")) {
            return "Cisco IOS Software, C3560 Software (C3560-ADVIPSERVICESK9-M), Version 12.2(37)SE1, RELEASE SOFTWARE (fc1)\nCopyright (c) 1986-2007 by Cisco Systems, Inc.\nCompiled Thu 05-Jul-07 22:22 by pt_team\nImage text-base: 0x00003000, data-base: 0x01500000\n\nROM: C3560 Boot Loader (C3560-HBOOT-M) Version 12.2(25r)SEC, RELEASE SOFTWARE (fc4)\n\nSystem returned to ROM by power-on\n\nThis product contains cryptographic features and is subject to United\nStates and local country laws governing import, export, transfer and\nuse. Delivery of Cisco cryptographic products does not imply\nthird-party authority to import, export, distribute or use encryption.\nImporters, exporters, distributors and users are responsible for\ncompliance with U.S. and local country laws. By using this product you\nagree to comply with applicable laws and regulations. If you are unable\nto comply with U.S. and local laws, return this product immediately.\n\nA summary of U.S. laws governing Cisco cryptographic products may be found at:\nhttp://www.cisco.com/wwl/export/crypto/tool/stqrg.html\n\nIf you require further assistance please contact us by sending email to\nexport@cisco.com.\ncisco WS-C3560-24PS (PowerPC405) processor (revision P0) with 122880K/8184K bytes of memory.\nProcessor board ID CAT1037RJF7\n24 FastEthernet/IEEE 802.3 interface(s)\n2 Gigabit Ethernet/IEEE 802.3 interface(s)\n\n63488K bytes of flash-simulated non-volatile configuration memory.\nBase ethernet MAC Address       : 00D0.FF36.0EC7\nMotherboard assembly number     : 73-9673-09\nPower supply part number        : 341-0029-05\nMotherboard serial number       : CAT103758VY\nPower supply serial number      : DTH1036C7UB\nModel revision number           : P0\nMotherboard revision number     : A0\nModel number                    : WS-C3560-24PS-E\nSystem serial number            : CAT1037RJF7\nTop Assembly Part Number        : 800-26380-04\nTop Assembly Revision Number    : B0\nVersion ID                      : V06\nCLEI Code Number                : COM1100ARC\nHardware Board Revision Number  : 0x01\n\nSwitch   Ports  Model              SW Version              SW Image\n------   -----  -----              ----------              ----------\n*    1   26     WS-C3560-24PS      12.2(37)SE1             C3560-ADVIPSERVICESK\n\nConfiguration register is 0xF\n\n";
        } else if (RouterConfig.runningConfig._DeviceName.StartsWith("Router: ")) {
            return "Cisco Internetwork Operating System Software\nIOS (tm) C2600 Software (C2600-I-M), Version 12.2(28), RELEASE SOFTWARE (fc5)\nTechnical Support: http://www.cisco.com/techsupport\nCopyright (c) 1986-2005 by cisco Systems, Inc.\nCompiled Wed 27-Apr-04 19:01 by relbuild\nImage text-base: 0x8000808C, data-base: 0x80A1FECC\n\nROM: System Bootstrap, Version 12.1(3r)T2, RELEASE SOFTWARE (fc1)\nCopyright (c) 2000 by cisco Systems, Inc.\nROM: C2600 Software (C2600-I-M), Version 12.2(28), RELEASE SOFTWARE (fc5)\n\nSystem returned to ROM by reload\nSystem image file is \"flash:c2600-i-mz.122-28.bin\"\n\nCisco 2620 (MPC860) processor (revision 0x200) with 253952K/8192K bytes of memory\n.\nProcessor board ID JAD05190MTZ (4292891495)\nM860 processor: part number 0, mask 49\nBridging software.\nX.25 software, Version 3.0.0.\n2 FastEthernet/IEEE 802.3 interface(s)\n2 Low-speed serial(sync/async) network interface(s)\n32K bytes of non-volatile configuration memory.\n63488K bytes of ATA CompactFlash (Read/Write)\n\nConfiguration register is 0x2102\n\n";
        }
        return string.Empty;
    }
    /// <summary>
    /// Counts exact matches of c, so case matters.
    /// </summary>
    public static int CountCharsInString(string a, char c) {
        int count = 0;
        foreach (char d in a) {
            if (c == d) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// An empty or null enable secret prints "!"; otherwise the stored secret is hashed with
    /// GetMd5Hash and written after "enable secret 5".
    /// </summary>
    public static string EnableSecretConfigString() {
        if (string.IsNullOrEmpty(RouterConfig.runningConfig._EnableSecret)) {
            return "!";
        } else {
            return "enable secret 5 " + GetMd5Hash(RouterConfig.runningConfig._EnableSecret);
        }
    }

    /// <summary>
    /// Comparison for Array.Sort over rows: reads column sortingRow of each row and compares the
    /// values as integers, so "9" sorts before "10"; a non-numeric value throws.
    /// </summary>
    private sealed class sorter {
        internal int sortingRow;
        internal int Compare(object[] x, object[] y) {
            return int.Parse(x[sortingRow].ToString()).CompareTo(int.Parse(y[sortingRow].ToString()));
        }
    }
}
