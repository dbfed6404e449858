/*
 * Ruling title, question and answer with related cards; CardList starts empty, not null.
 */
namespace YGOVN2.Shared
{
    public class QARulling
    {
        public int Id { get; set; }
        public string TitleVietSub { get; set; }
        public string QuestionVietSub { get; set; }
        public string AnswerVietSub { get; set; }
        public List<Card> CardList { get; set; } = new();
    }
}
