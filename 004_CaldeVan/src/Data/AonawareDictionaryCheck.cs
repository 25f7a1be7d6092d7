/*
 * Looks up a word's definition from a remote web service and turns the XML text it returns into a
 * DictionaryEntry. CheckWord gets the raw response through getWebResult, then cuts out the first
 * dictionary name and the first definition by finding their tag pairs with IndexOf. A request
 * failure gives an empty string and a parsing failure gives null, so callers only ever see an
 * entry or null.
 */
using System;

namespace CaldeVan.Data
{
    public class AonawareDictionaryCheck : IDictionaryCheck
    {
        private const string CheckURL = "http://services.aonaware.com/DictService/DictService.asmx/Define?word=";

        private string getWebResult(string Word)
        {
            try
            {
                // The word is percent-escaped, so spaces or symbols stay inside the query value
                // instead of breaking the URL.
                string URL = CheckURL + Uri.EscapeDataString(Word);
                System.Net.HttpWebRequest HttpReq = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(URL);
                using (System.Net.WebResponse HttpRes = HttpReq.GetResponse())
                {
                    System.IO.Stream ResponseStream = HttpRes.GetResponseStream();
                    System.IO.StreamReader ResponseReader = new System.IO.StreamReader(ResponseStream);
                    string PageContent = ResponseReader.ReadToEnd();
                    ResponseReader.Close();
                    ResponseStream.Close();
                    HttpRes.Close();
                    return PageContent;
                }
            }
            catch (Exception)
            {
                // Any failure to request or read collapses to an empty string, which CheckWord
                // treats as no result.
                return "";
            }
        }
        private string getDictionaryName(string theContent)
        {
            // The offsets 12 and 6 are the lengths of "<Dictionary>" and "<Name>", so each
            // substring starts just after its opening tag. Only the first Dictionary block is
            // used. If a tag is missing, Substring gets a bad range and throws, and CheckWord
            // turns that into null.
            int iLeft = theContent.IndexOf("<Dictionary>") + 12;
            int iRight = theContent.IndexOf("</Dictionary>");
            string Cont = theContent.Substring(iLeft, iRight - iLeft);
            int iLeft1 = Cont.IndexOf("<Name>") + 6;
            int iRight1 = Cont.IndexOf("</Name>");
            var Result = Cont.Substring(iLeft1, iRight1 - iLeft1);
            return Result;
        }
        private string getDictionaryDefinition(string theContent)
        {
            // 16 is the length of "<WordDefinition>". Only the first definition is taken, and any
            // markup inside it is kept as it is.
            int iLeft = theContent.IndexOf("<WordDefinition>") + 16;
            int iRight = theContent.IndexOf("</WordDefinition>");
            var Result = theContent.Substring(iLeft, iRight - iLeft);
            return Result;
        }

        public DictionaryEntry CheckWord(string Word)
        {
            string theResult = getWebResult(Word);
            DictionaryEntry Result = null;
            // An empty response means the request failed, so parsing is skipped and null is
            // returned.
            if (theResult.Length > 0)
            {
                try
                {
                    var DictName = getDictionaryName(theResult);
                    var Definition = getDictionaryDefinition(theResult);

                    Result = new DictionaryEntry(Word, DictName, Definition, "");
                }
                catch (Exception)
                {
                    Result = null;
                }
            }
            else
            {
                return null;
            }
            return Result;
        }
    }
}
