// Stand-in for Unity IAP's generated GooglePlayTangle and AppleTangle (the obfuscated store key
// data that the IAP obfuscator writes into a game). The stand-in holds no key: Data() returns a
// few opaque zero bytes, a fresh copy each call. Nothing decodes these bytes;
// CrossPlatformValidator only keeps them.
namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[4];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[4];
        }
    }
}
