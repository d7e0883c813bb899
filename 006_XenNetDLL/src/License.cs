/*
 * Wraps one native export, `_function_call`, that picks its operation from a `function_name`
 * field. Each JObject wrapper overwrites that field in the caller's object, serializes the object,
 * calls the export with a 100,000-character buffer and parses the reply as JSON. The `_test`
 * variants build fixed requests from the static key and message fields and return the raw reply
 * text without parsing. `sha256` does not touch the native library: it hashes text locally and
 * returns lowercase hex.
 */
using Newtonsoft.Json.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace XenNetDLL
{
    public class License
    {
        /// <summary>
        /// Unlike the `XenDLL.dll` imports, this path has a directory part, so Windows resolves it
        /// against the process's current directory instead of the usual library search.
        /// </summary>
        [DllImport(@".\licensegeneratordll.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int _function_call(string json, StringBuilder sb);

        /// <summary>
        /// Hex key text, sent unchanged as `pub_key` by the registration, login and encrypt test
        /// requests.
        /// </summary>
        static string pub_key = "30820120300D06092A864886F70D01010105000382010D00308201080282010100AC398AC83114A4539F0DEFB448865B03EAB28CE7C09185ADC71C13D5FA5B57B69F2F43018369644E6EE03B7301BAF30407120D89BA87381CDA812F9CD50B91B7579F5F175AC3BC9F3DE903CB009BEE364CFDE3CAA630CD0BFD90A2D860B5E049DD0F71D21835B31D23FC6A24698384C73C1C887CF7DFBFF50AA4F088E19E619BB2BF7BEEBE22190E88C500B6DA28641A3512ECCF362AC728D981139FF27C00E93F982F8E7873D7BD4E0608467444F72A81EE645E1537E6CBED606E79A4C72977D3AEF9A3B655BD68698EDD81A0BA94FDDAFBDB79BA241CB97A1F401EE083BA439560387CC482455E457DC9C9B65216A0E78A0BB37718FDBD2DB396D3FE1E340D020111";
        /// <summary>
        /// Key text sent as `priv_key` by `rsa_decrypt_test`.
        /// </summary>
        static string priv_key = "PRIVATE_KEY_PLACEHOLDER";

        /// <summary>
        /// Plaintext sent by `rsa_encrypt_test`.
        /// </summary>
        static string message = "testmessage";
        /// <summary>
        /// Hex ciphertext sent as the `cipher` field by `rsa_decrypt_test`.
        /// </summary>
        static string cihper = "90CC8D7E5D6B707C261F644C3F6C5BEE09B3610C9C37649C6E1B6265A9A9333F6458702D43505A0261BE061C5C24DF96946D1BE8CB33BA8502253D4F5CCF20F340A04BC334194C0AD9221147A0B21380E0193EE514E330A07C6812D116707A74E3D12B51A6C8E7AA55DA27E5217AA4BDC6E5A305DD6867F6CA252477C7DD81CD9AB0F249BB5ACF397BABA8D0A32884CAC11A7C82E17C82B6F0986A5BE3DCED1E44281652BA46524FD111D96B08B9220839E73189EBF7075EE2DC72E9F2CEEF2845C32E9CE0F0006AE52710BEC2577729848C0A792A080C641E407600FB9B00D05C6BEAC7EF846386E30F4F47E1AA80A41DDF8C047DBB57027D0522E40B0DAF39";


        /// <summary>
        /// The caller's JObject is changed in place, so a reused object keeps the last operation
        /// name. The result comes only from the buffer text, and `JObject.Parse` throws if that
        /// text is not a JSON object, for example if it is empty.
        /// </summary>
        static public JObject regist_encrypte(JObject json)
        {
            // This value selects the operation inside the native export; every other field is
            // passed through as the caller set it.
            json["function_name"] = "regist_encrypte";            

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            int ret = _function_call(s, sb);
            JObject output = JObject.Parse(sb.ToString());
            
            return output;
        }

        /// <summary>
        /// Builds a full registration request from fixed credentials, `pub_key` and an empty result
        /// object. It returns the reply unparsed, so text that is not JSON can still be inspected.
        /// </summary>
        public static string regist_encrypte_test()
        {
            JObject json = new JObject();
            JObject result = new JObject();
            json["function_name"] = "regist_encrypte";

            json["email"] = "tester@mail.example";
            json["pw_plain"] = "testpw";
            json["win_id"] = "tester";
            json["seed"] = "tester@mail.example";
            json["pub_key"] = pub_key;
            json["result"] = result;

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            _function_call(s, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Same flow as `regist_encrypte` under a different operation name; the caller's object
        /// must already hold whatever fields the native operation reads.
        /// </summary>
        static public JObject user_login_encrypte(JObject json)
        {
            json["function_name"] = "user_login_encrypte";
            
            
            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            int ret = _function_call(s, sb);
            JObject output = JObject.Parse(sb.ToString());
            
            return output;
        }

        /// <summary>
        /// Sends exactly the fields of `regist_encrypte_test`; only `function_name` differs.
        /// </summary>
        public static string user_login_encrypte_test()
        {
            JObject json = new JObject();
            JObject result = new JObject();
            json["function_name"] = "user_login_encrypte";

            json["email"] = "tester@mail.example";
            json["pw_plain"] = "testpw";
            json["win_id"] = "tester";
            json["seed"] = "tester@mail.example";
            json["pub_key"] = pub_key;
            json["result"] = result;

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            _function_call(s, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Asks the native library for RSA keys; the parsed reply is returned as is.
        /// </summary>
        static public JObject get_rsa_keys(JObject json)
        {
            json["function_name"] = "get_rsa_keys";

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            int ret = _function_call(s, sb);
            JObject output = JObject.Parse(sb.ToString());

            return output;
        }


        /// <summary>
        /// Unlike the other tests, this request has no result field, only `key_length` 2048 and a
        /// seed.
        /// </summary>
        public static string get_rsa_keys_test()
        {
            JObject json = new JObject();
            JObject result = new JObject();
            json["function_name"] = "get_rsa_keys";

            json["key_length"] = 2048;
            json["seed"] = "tester@mail.example";

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            _function_call(s, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Forwards an encryption request; the caller supplies the key and message fields.
        /// </summary>
        static public JObject rsa_encrypt(JObject json)
        {
            json["function_name"] = "rsa_encrypt";

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            int ret = _function_call(s, sb);
            JObject output = JObject.Parse(sb.ToString());

            return output;
        }

        /// <summary>
        /// Sends a seed, the static `pub_key` and `message` with an empty result object.
        /// </summary>
        public static string rsa_encrypt_test()
        {
            JObject json = new JObject();
            JObject result = new JObject();
            json["function_name"] = "rsa_encrypt";

            json["seed"] = "tester@mail.example";
            json["pub_key"] = pub_key;
            json["message"] = message;
            json["result"] = result;

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            _function_call(s, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Forwards a decryption request; the caller supplies the key and cipher fields.
        /// </summary>
        static public JObject rsa_decrypt(JObject json)
        {
            json["function_name"] = "rsa_decrypt";

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            int ret = _function_call(s, sb);
            JObject output = JObject.Parse(sb.ToString());

            return output;
        }

        /// <summary>
        /// Sends only `priv_key`, `cipher` and an empty result object; there is no seed, unlike the
        /// encrypt test.
        /// </summary>
        public static string rsa_decrypt_test()
        {
            JObject json = new JObject();
            JObject result = new JObject();
            json["function_name"] = "rsa_decrypt";

            json["priv_key"] = priv_key;
            json["cipher"] = cihper;
            json["result"] = result;

            string s = json.ToString();
            StringBuilder sb = new StringBuilder(100000);
            _function_call(s, sb);

            return sb.ToString();
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of `text` and turns the 32-byte digest into a 64-character
        /// lowercase hex string. A null `text` makes `GetBytes` throw `ArgumentNullException`.
        /// </summary>
        public static string sha256(string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);

             System.Security.Cryptography.SHA256Managed hashstring = new System.Security.Cryptography.SHA256Managed();

            byte[] hash = hashstring.ComputeHash(bytes);
            string result = string.Empty;
            foreach (byte i in hash)
            {
                // The format `x2` pads each byte to two digits, so 10 gives "0a" and not "a"; this
                // keeps every output 64 characters long.
                result += string.Format("{0:x2}", i );
            }

            return result;
        }

    }
}
