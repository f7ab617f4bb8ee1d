using System;
using System.Collections.Generic;
using System.Linq;
using KeywordMatching;
using KeywordModels;
using SecondaryKeywordMatching;
using Xunit;

namespace Tests
{
    public class KeywordComparerTests
    {
        [Fact]
        public void PrimaryComparerMergesKeywordsThatDifferOnlyInCase()
        {
            var terms = new[] { "Dress", "dress", "DRESS", "shirt" }.Select(k => new SearchTerm { KeyWord = k });

            var merged = terms.Distinct(new PrimaryKeywordComparer()).Select(t => t.KeyWord);

            Assert.Equal(new[] { "Dress", "shirt" }, merged);
        }

        [Fact]
        public void SecondaryComparerMergesOnKeyWord2Only()
        {
            var set = new HashSet<SearchTerm>(new SecondaryKeywordComparer())
            {
                new SearchTerm { KeyWord = "a", KeyWord2 = "Red" },
                new SearchTerm { KeyWord = "b", KeyWord2 = "RED" },
                new SearchTerm { KeyWord = "a", KeyWord2 = "blue" },
            };

            Assert.Equal(new[] { "Red", "blue" }, set.Select(t => t.KeyWord2));
        }

        [Fact]
        public void NullKeywordThrows()
        {
            var term = new SearchTerm { KeyWord = "x", KeyWord2 = "x" };
            var empty = new SearchTerm();

            Assert.Throws<NullReferenceException>(() => new PrimaryKeywordComparer().Equals(term, empty));
            Assert.Throws<NullReferenceException>(() => new PrimaryKeywordComparer().GetHashCode(empty));
            Assert.Throws<NullReferenceException>(() => new SecondaryKeywordComparer().Equals(empty, term));
            Assert.Throws<NullReferenceException>(() => new SecondaryKeywordComparer().GetHashCode(empty));
        }
    }
}
