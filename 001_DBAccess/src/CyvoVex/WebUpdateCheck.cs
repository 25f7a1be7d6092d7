/*
 * Decides whether a byte buffer differs from a published hash: the constructor computes the
 * buffer's MD5 once as lowercase hex, and NeedUpdate compares that text with the given hash
 * string.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

namespace DBAccess.CyvoVex
{
    public class WebUpdateCheck
    {
        private Byte[] _CurrentFile;
        private String _UpdateCheckHash;
        private String _CurrentHash;
        public WebUpdateCheck(byte[] CurrentFile, String UpdateHash)
        {
            _CurrentFile = CurrentFile;
            _UpdateCheckHash = UpdateHash;
            _CurrentHash = MD5Hash(_CurrentFile);
        }

        public bool NeedUpdate()
        {
            // This is a plain ordinal comparison, so an expected hash written in uppercase or with
            // padding reports an update even for identical content.
            return (_CurrentHash != _UpdateCheckHash);
        }

        public String CurrentHash()
        {
            return _CurrentHash;
        }

        private string MD5Hash(Byte[] HashBytes)
        {
            MD5 md5Provider = new MD5Cng();
            StringBuilder strHash = new StringBuilder();

            Byte[] fileData = md5Provider.ComputeHash(HashBytes);
            md5Provider.Dispose();

            foreach (var fileByte in fileData)
            {
                // Two lowercase hex digits per byte give a 32-character string.
                strHash.Append(fileByte.ToString("x2"));
            }

            return strHash.ToString().Replace("-", "").ToLower();
        }
    }
}
