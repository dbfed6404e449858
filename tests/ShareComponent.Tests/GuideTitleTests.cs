/*
 * Checks how GuideTitle builds its heading from the key card names: the names joined together,
 * then the card count in parentheses.
 */
using ShareComponent.Shared;
using YGOVN2.Shared;

namespace ShareComponent.Tests
{
    public class GuideTitleTests : BunitContext
    {
        /// <summary>
        /// Without the flag, names are joined with the Vietnamese "và". With it, the English
        /// comma-and form is used. Four names leave only the count.
        /// </summary>
        [Theory]
        [InlineData(false, "Ash Blossom (3)", "Ash Blossom")]
        [InlineData(false, "Ash Blossom và Nibiru (3)", "Ash Blossom", "Nibiru")]
        [InlineData(true, "Ash Blossom, Nibiru and Droll (3)", "Ash Blossom", "Nibiru", "Droll")]
        [InlineData(false, "3", "A", "B", "C", "D")]
        public void Joins_the_key_card_names(bool isMetaDuelist, string title, params string[] names)
        {
            var cut = Render<GuideTitle>(p => p
                .Add(x => x.cardList, names.Select(n => new Card { Name = n }).ToList())
                .Add(x => x.NumberOfCard, "3")
                .Add(x => x.IsMetaDuelist, isMetaDuelist));

            Assert.Equal(title, cut.Find("h4").TextContent);
        }
    }
}
