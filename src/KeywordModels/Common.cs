/*
 * Holds keyword text in two small data classes and supplies two case-insensitive equality
 * comparers for SearchTerm. Each comparer looks at one field only, KeyWord or KeyWord2, so hashed
 * collections such as HashSet or LINQ Distinct can group terms by either keyword.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using CCWin;

using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Web;

using Microsoft.JScript;
using System.CodeDom.Compiler;

using KeywordModels;

using System.Security.Principal;


using System.Xml.Serialization;

using Microsoft.Win32;

namespace KeywordModels
{
    class SearchTerm
    {
        private string keyWord;
        public string KeyWord
        {
            get { return keyWord; }
            set { keyWord = value; }
        }

        private string keyWord2;
        public string KeyWord2
        {
            get { return keyWord2; }
            set { keyWord2 = value; }
        }

    }
}

namespace KeywordLinks
{
    class KeywordRecord
    {
        private string keyWord;
        public string KeyWord
        {
            get { return keyWord; }
            set { keyWord = value; }
        }

    }
}

namespace KeywordMatching
{
    class PrimaryKeywordComparer : IEqualityComparer<KeywordModels.SearchTerm>
    {
        public bool Equals(KeywordModels.SearchTerm x, KeywordModels.SearchTerm y)
        {
            return x.KeyWord.ToUpper() == y.KeyWord.ToUpper();
        }

        /// <summary>
        /// The hash uses the same uppercased string as Equals, so terms that compare equal always
        /// hash alike, as hashed lookups require.
        /// </summary>
        public int GetHashCode(KeywordModels.SearchTerm term)
        {
            return term.KeyWord.ToUpper().GetHashCode();
        }
    }
}
namespace SecondaryKeywordMatching
{
    /// <summary>
    /// Only KeyWord2 is compared, so two terms whose KeyWord2 is "abc" and "ABC" are equal here
    /// even when their KeyWord values differ.
    /// </summary>
    class SecondaryKeywordComparer : IEqualityComparer<KeywordModels.SearchTerm>
    {
        public bool Equals(KeywordModels.SearchTerm x, KeywordModels.SearchTerm y)
        {
            return x.KeyWord2.ToUpper() == y.KeyWord2.ToUpper();
        }

        public int GetHashCode(KeywordModels.SearchTerm term)
        {
            return term.KeyWord2.ToUpper().GetHashCode();
        }
    }
}
