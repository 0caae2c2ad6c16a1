/*
 * Wraps a language name; ToString returns it unchanged, and Languages uses that text to find the
 * matching language.
 */
using System;

namespace FC.model.language
{
    public class LanguageID
    {
        private String theLanguage;

        public LanguageID(String langName)
        {
            theLanguage=langName;
        }

        public override string ToString()
        {
            return theLanguage;
        }
    }
}
