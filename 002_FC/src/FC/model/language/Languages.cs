/*
 * Keeps a process-wide registry of languages and the one currently selected. A language must be
 * registered before SetLanguage can pick it, and CurrentLanguage is null until SetLanguage has
 * run.
 */
using System;
using System.Collections.Generic;

namespace FC.model.language
{
    public class Languages
    {
        static List<Language> theLanguages=new List<Language>();
        private static Language language;

        public static Language GetLanguage(LanguageID aLanguageID)
        {
            bool exist = false;
            Language retvalue = null;
            // Matches by comparing the ToString text of each language with that of the ID,
            // case-sensitively; the loop runs through the whole list, so with duplicates the last
            // one registered wins, and no match throws.
            foreach (Language lang in theLanguages)
            {
                if (lang.ToString().Equals(aLanguageID.ToString()))
                {
                    exist = true;
                    retvalue = lang;
                }
            }
            if (!exist) {
                throw new System.Exception("Language not defined : "+aLanguageID.ToString()); 
            }
            return retvalue;
        }

        public static Language CurrentLanguage
        {
            get { return language; }
        }

        public static void Register(Language aLanguage)
        {
            theLanguages.Add(aLanguage);
        }

        public static void SetLanguage(LanguageID aLanguageID)
        {
            language = GetLanguage(aLanguageID);
        }
    }
}
