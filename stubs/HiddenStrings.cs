// Stand-in: the routines that decode the code's hidden strings (bf.a, az.b, Strings.Get, StringCipher.Decrypt,
// EncryptedStrings.Get).
// The real decoders are not part of this project and are not rebuilt: each call returns one
// fixed placeholder, so no hidden text is ever revealed. See README "Stand-ins".

internal static class HiddenString
{
    internal const string Placeholder = "[hidden]";
}

internal static class bf
{
    internal static string a(string value, int key) => HiddenString.Placeholder;
}

internal static class az
{
    internal static string b(string value, int key) => HiddenString.Placeholder;
}

namespace DeepSoundClient
{
    internal static class Strings
    {
        internal static string Get(string value, int key) => HiddenString.Placeholder;
    }

    internal static class StringCipher
    {
        internal static string Decrypt(string value, int key) => HiddenString.Placeholder;
    }

    internal static class EncryptedStrings
    {
        internal static string Get(string value, int key) => HiddenString.Placeholder;
    }
}
