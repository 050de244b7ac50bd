/*
 * Holds two constant paths, one to a public key file and one to a private key file.
 */
using System;

namespace torbera.licensing
{
    internal class KeyFileNames
    {
        public const String publicKeyFile = @"d:\torbera\security\dotnet.public.key";
        public const String privateKeyFile = @"d:\torbera\security\dotnet.private.key";
    }
}
