using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace POAutoTranslate
{
    class TranslateClient
    {


        /// <summary>
        /// The instance holds no fields, so every Translate call stands alone and shares nothing
        /// with other calls.
        /// </summary>
        public TranslateClient(string sInit)
        {
          
        }

        /// <summary>
        ///     Process "\uHHHH" unicode escaped characters decoding into UTF8 string 
        /// </summary>
        /// <param name="sInput">An ASCII string</param>
        /// <returns>The input string with "\uHHHH" unification to equal utf8 characters</returns>
        private string ProcessUDecoding(string sInput)
        {
            Regex regexPattern = new Regex(@"\\[uU]([0-9a-fA-F]{4})");
             return regexPattern.Replace(sInput,
                        delegate(Match match) { return ((char)Int32.Parse(match.Value.Substring(2),
                                                                      System.Globalization.NumberStyles.HexNumber)).ToString(); }

                      );
        }
        private string EncodeUrl(string sInput)
        {
            StringBuilder modSentence = new StringBuilder(sInput.Length);
            Int32 iModCount = 0;

            for (Int32 iCounter = 0, iLength = sInput.Length; iCounter < iLength; iCounter++)
            {
                Boolean needEncode = false;

                switch (sInput[iCounter])
                {
                    case '"':
                    case '&':
                    case '<':
                    case '>':
                        needEncode = true;
                        break;
                    default:
                        //Process high order Unicode characters. Also known as "curly" characters.
                        if (sInput[iCounter] > 159)
                        {
                            needEncode = true;
                        }
                        break;
                }

                if (needEncode)
                {
                    modSentence.Append(@"\u");
                    modSentence.Append( ((Int32)sInput[iCounter]).ToString("x4"));
                    ++iModCount;
                }
                else
                {
                    modSentence.Append(sInput[iCounter]);
                }
            }

            // When no character needed escaping, the input string itself is returned instead of
            // the builder's copy.
            if (iModCount > 0)
            {
                return  modSentence.ToString();
            }
            return sInput;
       }
        /// <summary>
        /// Translates text through the MyMemory translation service.
        /// </summary>
        /// <param name="text">Tranlated text in ASCII</param>
        /// <param name="from">Translate from language</param>
        /// <param name="to">To to translate language</param>
        /// <returns>String in ASCII encoding</returns>
        public string Translate(string text, string from, string to)
        {
            
            // The phrase is escaped so that '&', '#', '+' and spaces reach the service whole.
            String sUrl = "http://mymemory.translated.net/api/get?q=" + Uri.EscapeDataString(text) + "&langpair=" + from + "|" + to;
             // The reply is gathered in pieces of up to 8192 bytes into the builder, whatever its
             // total length.
             System.Text.StringBuilder sb = new System.Text.StringBuilder();         
            byte[] buf = new byte[8192];        

            // GetResponse throws a WebException when the request fails or the server answers with
            // an error status, so a failed call never reaches the parsing below.
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(sUrl);
            using HttpWebResponse response = (HttpWebResponse)request.GetResponse();        
            using Stream resStream = response.GetResponseStream();

            int count = 0;

            do
            {        
                // Read returns 0 only at the end of the stream, which is what ends the loop.
                count = resStream.Read(buf, 0, buf.Length);                
                if (count != 0) {
                   sb.Append(Encoding.ASCII.GetString(buf, 0, count)); //Default encoding is UTF8, but ASCII is enough
                }

            } while (count > 0); // any more data to read?
            string tempString = sb.ToString();
            //I dont use JavaScriptSerializer to parse the JSON output, as its complexity cost .NET 3.5 frameworkto install
            //In addition, I cannot hope this simple task make use microsoft assembly, as it may error in linux compatibilty

            //strip token:  "translatedTest": 
            string sToken = "{\"translatedText\":\"";
            // The token must appear exactly, with no whitespace between the key, colon and opening
            // quote; if it is absent the method returns an empty string rather than throwing.
            int iLeft = tempString.IndexOf(sToken);
            if (iLeft >= 0)
            {
                iLeft = iLeft + sToken.Length;
                // For the reply {"translatedText":"Hola"}, the 19-character token puts iLeft at
                // 19, the closing quote-brace is found at 23, and Substring(19, 4) yields "Hola".
                int iIndex = tempString.IndexOf("\"}", iLeft +1);
               return ProcessUDecoding( tempString.Substring(iLeft, iIndex - iLeft));
            }
            return "";
        }
        /// <summary>
        /// Shared by every caller; it is empty until GetShortLanguageString first runs
        /// InitDictionary, and keys are matched case-sensitively.
        /// </summary>
        static Dictionary<string, string> langConv = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run only once; the Count check in
        /// GetShortLanguageString ensures that. Several names deliberately share a code, such as
        /// Chinese and ChineseSimplified, Filipino and Tagalog, and the three Serbian entries.
        /// </summary>
        static void InitDictionary()
        {

            langConv.Add("Afrikaans", "af");
            langConv.Add("Albanian", "sq");
              langConv.Add("Amharic", "am");
            langConv.Add("Arabic", "ar");
              langConv.Add("Armenian", "hy");
             langConv.Add("Azerbaijani", "az");
            langConv.Add("Basque", "eu");
            langConv.Add("Belarusian", "be");
            langConv.Add("Bengali", "bn");
            langConv.Add("Bihari", "bh");
            langConv.Add("Bulgarian", "bg");
            langConv.Add("Burmese", "my");
            langConv.Add("Catalan", "ca");
            langConv.Add("Cherokee", "chr");
            langConv.Add("Chinese", "zh-CN");
            langConv.Add("ChineseSimplified", "zh-CN");
            langConv.Add("ChineseTraditional", "zh-TW");
            langConv.Add("Croatian", "hr");
            langConv.Add("Czech", "cs");
            langConv.Add("Danish", "da");
            langConv.Add("Dhivehi", "dv");
            langConv.Add("Dutch", "nl");
            langConv.Add("English", "en");
            langConv.Add("Esperanto", "eo");
            langConv.Add("Estonian", "et");
            langConv.Add("Filipino", "tl");
            langConv.Add("Finnish", "fi");
            langConv.Add("French", "fr");
             langConv.Add("Galician", "gl");
            langConv.Add("Georgian", "ka");
            langConv.Add("German", "de");
            langConv.Add("Greek", "el");
            langConv.Add("Guarani", "gn");
            langConv.Add("Gujarati", "gu");
            langConv.Add("Hebrew", "iw");
            langConv.Add("Hindi", "hi");
            langConv.Add("Hungarian", "hu");
            langConv.Add("Icelandic", "is");
            langConv.Add("Indonesian", "id");
            langConv.Add("Inuktitut", "iu");
            langConv.Add("Irish", "ga");
            langConv.Add("Italian", "it");
            langConv.Add("Japanese", "ja");
            langConv.Add("Kannada", "kn");
            langConv.Add("Kazakh", "kk");
            langConv.Add("Khmer", "km");
            langConv.Add("Korean", "ko");
            langConv.Add("Kurdish", "ku");
            langConv.Add("Kyrgyz", "ky");
            langConv.Add("Laothian", "lo");
            langConv.Add("Latvian", "lv");
            langConv.Add("Lithuanian", "lt");
            langConv.Add("Macedonian", "mk");
            langConv.Add("Malay", "ms");
            langConv.Add("Malayalam", "ml");
            langConv.Add("Maltese", "mt");
            langConv.Add("Marathi", "mr");
            langConv.Add("Mongolian", "mn");
            langConv.Add("Nepali", "ne");
            langConv.Add("Norwegian", "no");
            langConv.Add("Oriya", "or");
            langConv.Add("Pashto", "ps");
            langConv.Add("Persian", "fa");
            langConv.Add("Polish", "pl");
            langConv.Add("Portuguese", "pt-PT");
            langConv.Add("Punjabi", "pa");
            langConv.Add("Romanian", "ro");
            langConv.Add("Russian", "ru");
            langConv.Add("Sanskrit", "sa");
            langConv.Add("Serbian", "sr");
            langConv.Add("Serbian (Latin)", "sr");
            langConv.Add("Serbian (Cyrillic)", "sr");
            langConv.Add("Sindhi", "sd");
              langConv.Add("Sinhalese", "si");
            langConv.Add("Slovak", "sk");
            langConv.Add("Slovenian", "sl");
            langConv.Add("Spanish", "es");
            langConv.Add("Swahili", "sw");
            langConv.Add("Swedish", "sv");
            langConv.Add("Tagalog", "tl");
            langConv.Add("Tajik", "tg");
            langConv.Add("Tamil", "ta");
            langConv.Add("Telugu", "te");
            langConv.Add("Thai", "th");
            langConv.Add("Tibetan", "bo");
            langConv.Add("Turkish", "tr");
            langConv.Add("Uighur", "ug");
            langConv.Add("Ukrainian", "uk");
            langConv.Add("Urdu", "ur");
            langConv.Add("Uzbek", "uz");
            langConv.Add("Vietnamese", "vi");
            langConv.Add("Welsh", "cy");
            langConv.Add("Yiddish", "yi");
                 
        }
        /// <summary>
        /// A name not in the table throws KeyNotFoundException instead of returning null; for
        /// example, "German" gives "de" and "Portuguese" gives "pt-PT".
        /// </summary>
        public static string GetShortLanguageString(string strLanguage)
        {
            if (langConv.Count == 0)
                InitDictionary();
            return langConv[strLanguage];
           
        }
      
    }
}
