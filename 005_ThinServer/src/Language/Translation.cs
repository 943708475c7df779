using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ThinServer.Language
{
    /// <summary>
    /// Translation
    /// </summary>
    internal class Translation
    {
        private Lazy<Dictionary<string, string>> _iniDictionary;
        internal IDictionary<string, string> IniDictionary { get { return this._iniDictionary.Value; } }

        /// <summary>
        /// The stream is not read until IniDictionary is first used, so it must stay open until
        /// then. Parsing disposes it.
        /// </summary>
        public Translation(Stream iniFile, string path)
        {
            this._iniDictionary = new Lazy<Dictionary<string, string>>(() => GetIniDictionary(iniFile, path));
        }

        /// <summary>
        /// Keeps key=value lines only inside sections whose header contains the path or "global",
        /// ignoring case. A repeated key takes the last value read. A null stream gives an empty
        /// dictionary.
        /// </summary>
        private static Dictionary<string, string> GetIniDictionary(Stream iniFile, string path)
        {
            Dictionary<string, string> dictonary = new Dictionary<string, string>();
            if (iniFile == null)
            {
                return dictonary;
            }

            string[] strLine;
            using (StreamReader sr = new StreamReader(iniFile, Encoding.UTF8))
            {
                bool inSection = false;
                string readLine = sr.ReadLine();
                Regex regGlobal = new Regex("global", RegexOptions.IgnoreCase);
                // The path is used as a regex pattern, so any metacharacters in it are
                // interpreted. It may match anywhere in the header line.
                Regex regPath = new Regex(path, RegexOptions.IgnoreCase);

                while (readLine != null)
                {
                    if (readLine.Trim() == string.Empty)
                    {
                    }
                    else if (!Regex.Match(readLine, "^(;|#).*$").Success)
                    {
                        if (!inSection)
                        {
                            if (Regex.Match(readLine, "^\\[.*\\]").Success)
                            {
                                if (regPath.Match(readLine).Success || regGlobal.Match(readLine).Success)
                                {
                                    inSection = true;
                                }
                            }
                        }
                        else if (Regex.Match(readLine, "^\\[.*\\]").Success)
                        {
                            // A matching header that follows another matching section keeps
                            // collecting. Any other header stops collection until the next
                            // matching one.
                            if (!regPath.Match(readLine).Success && !regGlobal.Match(readLine).Success)
                            {
                                inSection = false;
                            }
                        }
                        else
                        {
                            // The line is split on the first '=' only, so values may contain '='.
                            // Lines without '=' are ignored.
                            strLine = readLine.Split(new[] { '=' }, 2);
                            if (strLine.Length > 1)
                            {
                                dictonary[strLine[0].Trim()] = strLine[1].Trim();
                            }
                        }
                    }
                    readLine = sr.ReadLine();
                }
                sr.Close();
            }

            return dictonary;
        }

        private bool TryReadIniValue(string key, out string value)
        {
            if (this._iniDictionary.Value.TryGetValue(key, out value))
            {
                // An empty value counts as missing, so the tag falls back to its id.
                return !string.IsNullOrEmpty(value);
            }

            value = string.Empty;
            return false;
        }

        /// <summary> 
        /// replace the hyper tags with the translated words.
        /// [#xxx] is the format of hyper tag.
        /// xxx is a label which is determined by keys in the ini file.
        /// </summary> 
        public void ReplaceFileWords(ref byte[] output)
        {
            string text = Encoding.UTF8.GetString(output);
            bool isMatch = false;
            this.ReplaceWords(ref text, ref isMatch);

            // Re-encodes only when a tag was found. Output with no tags keeps its original bytes
            // untouched.
            if (isMatch)
            {
                output = Encoding.UTF8.GetBytes(text);
            }
        }

        /// <summary> 
        /// Replace the hyper tags in the context fields of a partial response with the translated words.
        /// </summary> 
        public void ReplaceFileWordsWhenAjax(ref byte[] output)
        {
            string text = Encoding.UTF8.GetString(output);
            bool isMatch = false;

            //only extract the context field.  
            //eg: 26|String|id|context|
            //the hyper tags only appear in the context  
            text = Regex.Replace(
                text,
                @"\d+\|(?<type>[a-zA-Z_]+)\|(?<id>[^\|]*)\|(?<context>[^\|]*)\|",
                match =>
                {
                    string context = match.Groups["context"].Value;
                    //replace the hyper tags in "context" field with the translated words.  
                    this.ReplaceWords(ref context, ref isMatch);

                    return "" + context.Length + "|" +
                        match.Groups["type"].Value + "|" +
                        match.Groups["id"].Value + "|" +
                        context + "|";
                });

            if (isMatch)
            {
                output = Encoding.UTF8.GetBytes(text);
            }
        }

        /// <summary>
        /// replace the translation target words  
        /// hyper Text Replacing
        /// these hyper tag is "[#xxx]"
        /// replace the translation target words with the locale. 
        /// example: convert [#OK] to OK or 确定.
        /// </summary>
        private void ReplaceWords(ref string text, ref bool isMatch)
        {
            // A ref parameter cannot be used inside a lambda, so the flag is copied to a local and
            // written back afterwards.
            bool tempMatch = isMatch;

            text = Regex.Replace(text, @"\[#[^]]+\]", match =>
            {
                if (!tempMatch)
                {
                    tempMatch = true;
                }

                // TrimStart removes every leading '[' or '#' char, not just the pair. For example,
                // "[##OK]" gives "OK".
                string id = match.Value.TrimStart("[#".ToCharArray()).TrimEnd("]".ToCharArray());

                string str;
                if (!this.TryReadIniValue(id, out str)) 
                { 
                    str = id; 
                }

                return str;
            });

            isMatch = tempMatch;
        }
    }
}
