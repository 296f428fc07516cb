/// <summary>
/// Shared regular-expression pattern strings for validating and splitting command input: IPv4
/// addresses and masks, slot/port numbers, fixed address ranges, password lines, trailing interface
/// numbers and single-character-class checks. They are plain strings that callers pass to Regex
/// themselves.
/// </summary>
public static class Rex
{
    /// <summary>
    /// These are the octet values a contiguous mask may hold, or one or more zeros.
    /// </summary>
    private static string subNum = @"(255|254|252|248|240|224|192|128|0+)";
    private static string subShort = @"(3[0-1]|[1-2][0-9]|[0-9])";
    private static string ipNum = @"([0-9]|[0-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])";
    private static string subnetClassA = @"^(?:(255)(?:\.(?!$)|$))(?:"+subNum+@"(?:\.(?!$)|$))(?:(0)(?:\.(?!$)|$)){2}$";
    private static string subnetClassB = @"^(?:(255)(?:\.(?!$)|$)){2}(?:" + subNum + @"(?:\.(?!$)|$))(?:(0)(?:\.(?!$)|$))$";
    private static string subnetClassC = @"^(?:(255)(?:\.(?!$)|$)){3}(?:" + subNum + @"(?:\.(?!$)|$))$";

    public static string Consecutive = @"(.)\1\1";
    public static string EthIP = @"^172\.16\.1\." + ipNum + "$";
    /// <summary>
    /// Port after the last slash, limited to 0–128, so '0/128' yields '128'.
    /// </summary>
    public static string IntPort = @"(?<=/)(12[0-8]|1[0-1][0-9]|[1-9][0-9]|[0-9])$";
    /// <summary>
    /// Slot number 0–253, which must be followed by a slash.
    /// </summary>
    public static string IntSlot = @"(25[0-3]|2[0-4][0-9]|1[0-9][0-9]|[1-9][0-9]|[0-9])(?=/)";
    public static string IPAddress = @"\b(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\." +
                              @"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\." +
                              @"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\." +
                              @"(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b";
    public static string IP = "^(?:" + ipNum + @"(?:\.(?!$)|$)){3}(?:" + ipNum + ")$";
    public static string IPSlashSub = @"^(?:" + ipNum + @"(?:\.(?!$)|$)){3}(?:" +
                                      ipNum + @"/" + subShort + @"(?:\.(?!$)|$))$";
    public static string Lowercase = @"[a-z]";
    public static string Mgmt0IP = @"^10\.1\.1\.([0-9]|[0-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])$";
    public static string Number = @"[0-9]";
    public static string PassLeft = @".* password ";
    /// <summary>
    /// The lookbehind skips 'password' and the word after it, so 'enable password 7 abc' matches
    /// 'abc'.
    /// </summary>
    public static string PassRight = @"(?<=.* password .* ).*";
    public static string SlashSub = @"(?<=/)(3[0-1]|[1-2][0-9]|[0-9])";
    public static string Special = @"[`~[!@#$%^&*()_+\-|}{[\|:;?/>.<'""\]]";
    public static string Subnet = subnetClassA + "|" + subnetClassB + "|" + subnetClassC;
    public static string Uppercase = @"[A-Z]";

    public static string ipv6Slash = @"(?<=/)(12[0-8]|1[0-1][0-9]|[1-9][0-9]|[0-9])$";
    /// <summary>
    /// Matches a trailing number with optional slash or dot parts and dash ranges, so 'Fa0/1-3'
    /// yields '0/1-3'. trailingNumberDash needs at least one dash part.
    /// </summary>
    public static string trailingNumber = @"(\d+((\/|\.)\d+)*)(\-\d*)*$";
    public static string trailingNumberDash = @"(\d+((\/|\.)\d+)*)(\-\d*)+$";
    public static string trailingDashNumber = @"\-\d+$";
    public static string validTrailingNumber = @"[A-Za-z]+" + trailingNumber;

    public static string SerialPort = @"(?<=/)[0-9]+"; // regardless of range.
}
