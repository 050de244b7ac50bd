using System;
using System.Linq;
using System.Text;
using ibex4.exceptions;
using ibex4.licensing;
using Xunit;

namespace ibex4.Tests
{
    /// <summary>The runtime key changes process-wide state, so these run alone and put it back.</summary>
    [CollectionDefinition(nameof(LicensingTests), DisableParallelization = true)]
    public class LicensingCollection { }

    /// <summary>Part 1: OldGenerator's runtime key rules (the placeholder and standard-edition keys are in FORenderTests).</summary>
    [Collection(nameof(LicensingTests))]
    public class LicensingTests
    {
        static byte[] Rc4(byte[] k, byte[] d)
        {
            byte[] s = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray(), o = new byte[d.Length];
            for (int i = 0, j = 0; i < 256; i++) { j = (j + s[i] + k[i % k.Length]) & 255; (s[i], s[j]) = (s[j], s[i]); }
            for (int n = 0, i = 0, j = 0; n < d.Length; n++) { i = (i + 1) & 255; j = (j + s[i]) & 255; (s[i], s[j]) = (s[j], s[i]); o[n] = (byte)(d[n] ^ s[(s[i] + s[j]) & 255]); }
            return o;
        }

        /// <summary>A key is 32 characters followed by the base 64 of characters 16-31 RC4-encrypted with characters 0-15.</summary>
        [Theory]
        [InlineData("ACME-CORP-123456ABCDEFGHIJKLMNOP", true, true)]
        [InlineData("ACME-CORP-123456ABCDEFGHIJKLMNOP", false, false)]
        [InlineData("00020141220-ACMEABCDEFGHIJKLMNOP", true, true)] // free upgrades until the release date
        [InlineData("00020141219-ACMEABCDEFGHIJKLMNOP", true, false)] // until the day before
        public void SignedRuntimeKeyLicensesItsUserUnlessUpgradesEndedBeforeRelease(string text, bool signed, bool licensed)
        {
            var saved = (OldGenerator._secret, OldGenerator._validated, OldGenerator._runtimeLicensed, OldGenerator._licensedUser);
            try
            {
                (OldGenerator._runtimeLicensed, OldGenerator._licensedUser) = (false, null);
                byte[] b = Encoding.ASCII.GetBytes(text);
                string key = text + Convert.ToBase64String(signed ? Rc4(b.Take(16).ToArray(), b.Skip(16).ToArray()) : new byte[16]);
                Exception e = Record.Exception(() => OldGenerator.setRuntimeKey(key));
                Assert.True(e == null || e is UpgradeRequiredException && !licensed, e?.ToString());
                Assert.Equal(licensed, OldGenerator.getRuntimeLicensed());
                Assert.Equal(licensed ? text.Substring(0, 16) : "unlicensed", OldGenerator.getLicensedUser());
            }
            finally
            {
                (OldGenerator._secret, OldGenerator._validated, OldGenerator._runtimeLicensed, OldGenerator._licensedUser) = saved;
            }
        }
    }
}
