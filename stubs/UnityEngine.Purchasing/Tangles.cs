// Stand-in for Unity IAP's generated GooglePlayTangle and AppleTangle (the obfuscated store key data):
// it holds no key, only a few opaque zero bytes that nothing decodes.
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
