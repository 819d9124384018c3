using ZenreVex.Common.SearchDialog;
using Xunit;

namespace CalsaLia.Tests
{
    public class PlayerSearchTests
    {
        [Fact]
        public void WordByWordSearchRanksPhraseAtStartThenPhraseInsideThenAllWords()
        {
            var policy = new SearchHitPolicyWordByWord();

            // A lower number is a better hit: 0 is the phrase at the start, 1 the phrase inside, 2
            // all words in any order, and int.MaxValue no hit. Case and repeated spaces are
            // ignored.
            Assert.Equal(0, policy.GetHitSearchedTextPriority("Big Fish 77", "big fish"));
            Assert.Equal(1, policy.GetHitSearchedTextPriority("The Big Fish", "big fish"));
            Assert.Equal(2, policy.GetHitSearchedTextPriority("Fish the  Big", "big  fish"));
            Assert.Equal(int.MaxValue, policy.GetHitSearchedTextPriority("Big Shark", "big fish"));
            Assert.Equal(int.MaxValue, policy.GetHitSearchedTextPriority("Shark", "fish"));
        }

        [Fact]
        public void WordByWordSearchSplitsAgainWhenTheSearchedTextChanges()
        {
            var policy = new SearchHitPolicyWordByWord();

            // One policy serves changing searched texts, so the words of "bay shark" must not
            // carry over to "bay fish".
            Assert.Equal(2, policy.GetHitSearchedTextPriority("shark in the bay", "bay shark"));
            Assert.Equal(int.MaxValue, policy.GetHitSearchedTextPriority("shark in the bay", "bay fish"));
            Assert.Equal(2, policy.GetHitSearchedTextPriority("fish in the bay", "bay fish"));
        }
    }
}
