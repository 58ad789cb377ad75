// Stand-in for the key classes that Unity IAP's obfuscator generates (GooglePlayTangle, AppleTangle): they hold no key, Data() is empty.
using System;

namespace UnityEngine.Purchasing.Security
{
    public class GooglePlayTangle { public static byte[] Data() => Array.Empty<byte>(); }
    public class AppleTangle { public static byte[] Data() => Array.Empty<byte>(); }
}
