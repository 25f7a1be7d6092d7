using System;
using System.IO;
using System.Net;

namespace CaldeVan.Data
{
    public class StandsForDictionaryCheck : IDictionaryCheck
    {
        private const string CheckURL = "http://www.stands4.com/services/v2/defs.php?";
        private const string UID = "";
        private const string TokenID = "";

        private string getWebResult(string Word)
        {
            try
            {

                string URL = CheckURL + "uid=" + UID + "&tokenid=" + TokenID + "&word=" + Uri.EscapeDataString(Word);
                //create the WebRequest and a HttpWebReqest object
                HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(URL);
                using (WebResponse response = request.GetResponse())
                {
                    Stream dataStream = response.GetResponseStream();
                    StreamReader reader = new StreamReader(dataStream);
                    string body = reader.ReadToEnd();
                    //clean up
                    reader.Close();
                    dataStream.Close();
                    response.Close();
                    return body;
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        private string getDictionaryDefinition(string theContent)
        {
            try
            {
                //<?xml version="1.0" encoding="ISO-8859-1"?>
                //<result><term>knights</term><definition>These were soldiers trained to fight on horseback, or in armoured stage coaches and chariots. They were also often wealthy landowners who had been knighted by a king or by some other important person. This is now an honorary title.</definition></result>  
                Int32 sPos = theContent.IndexOf("<definition>") + "<definition>".Length;
                Int32 ePos = theContent.IndexOf("</definition>");
                string newContent = theContent.Substring(sPos, ePos - sPos);
                return newContent;
            }
            catch
            {
                return string.Empty;
            }
        }

        public DictionaryEntry CheckWord(string Word)
        {
            string webLook = getWebResult(Word);
            string definition = getDictionaryDefinition(webLook);
            if (definition != string.Empty) return new DictionaryEntry(Word,"Stands4DictionaryCheck.com",definition); else return null;
        }
    }

}
