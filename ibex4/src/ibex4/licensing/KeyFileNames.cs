/*
 * Holds constant absolute paths to the public and private key files.
 */
namespace ibex4.licensing
{
    internal class KeyFileNames
    {
        public const string publicKeyFile = "d:\\torbera\\security\\dotnet.public.key";
        public const string privateKeyFile = "d:\\torbera\\security\\dotnet.private.key";
    }
}
