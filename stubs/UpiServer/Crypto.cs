// Stand-in for the bank's UPI server: NPCI-style key list, app token and credential-block decryption (see CONTRACT.md).
using System.Security.Cryptography;
using System.Text;

namespace UpiServer;

public static class Crypto
{
    public static void NewKey(State s)
    {
        using var rsa = RSA.Create(2048);
        s.PrivateKey = Convert.ToBase64String(rsa.ExportPkcs8PrivateKey());
        s.Ki = DateTime.Now.ToString("yyyyMMdd");
    }

    static RSA Rsa(State s)
    {
        var rsa = RSA.Create();
        rsa.ImportPkcs8PrivateKey(Convert.FromBase64String(s.PrivateKey), out _);
        return rsa;
    }

    // the ListKeys answer: an NPCI RespListKeys document holding the server's public key (X.509 SubjectPublicKeyInfo)
    public static string ListKeysXml(State s, string msgId)
    {
        using var rsa = Rsa(s);
        var spki = Convert.ToBase64String(rsa.ExportSubjectPublicKeyInfo());
        var ts = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
        return "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" +
               "<ns2:RespListKeys xmlns:ns2=\"http://npci.org/upi/schema/\">" +
               $"<Head msgId=\"{msgId}\" orgId=\"NPCI\" ts=\"{ts}\" ver=\"1.0\"/>" +
               $"<Resp reqMsgId=\"{msgId}\" result=\"SUCCESS\"/><Txn id=\"{msgId}\" note=\"ListKeys\" refId=\"{msgId}\" ts=\"{ts}\" type=\"ListKeys\"/>" +
               $"<keyList><key code=\"NPCI\" ki=\"{s.Ki}\" owner=\"NPCI\" type=\"PKI\"><keyValue>{spki}</keyValue></key></keyList>" +
               "</ns2:RespListKeys>";
    }

    // token = base64(HMAC-SHA256(key = UTF8(challenge), data = UTF8(deviceId|mobile)))
    public static string Token(string challenge, string deviceId, string mobile)
    {
        using var h = new HMACSHA256(Encoding.UTF8.GetBytes(challenge ?? ""));
        return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(deviceId + "|" + mobile)));
    }

    // a credBlock's value: decrypt RSA-OAEP-SHA256, check the hmac (base64 SHA-256 of the plaintext), take what follows "<txnId>|"
    public static string Open(State s, CredDetail cred)
    {
        var data = cred?.data;
        if (string.IsNullOrEmpty(data?.encryptedBase64String)) return null;
        try
        {
            using var rsa = Rsa(s);
            var plain = rsa.Decrypt(Convert.FromBase64String(data.encryptedBase64String), RSAEncryptionPadding.OaepSHA256);
            if (!string.IsNullOrEmpty(data.hmac) && data.hmac != Convert.ToBase64String(SHA256.HashData(plain))) return null;
            var text = Encoding.UTF8.GetString(plain);
            var bar = text.IndexOf('|');
            return bar < 0 ? text : text[(bar + 1)..];
        }
        catch (Exception) { return null; }
    }
}
