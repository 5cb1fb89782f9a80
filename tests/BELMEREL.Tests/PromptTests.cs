using Xunit;

namespace BELMEREL.Tests
{
    public class PromptTests
    {
        [Fact]
        public void MenusPrintAndReturnToThePrompt()
        {
            string[] answers = Session.Run("|s\n|A\n");
            // There are three answers: the short menu from |s, the menu with parameters from |A,
            // and the empty one after the last prompt.
            Assert.Equal(3, answers.Length);
            Assert.StartsWith("A:海渤--提单号查询          B:海渤--箱号查询", answers[0]);
            Assert.Contains("M:悠技--港区数据查询", answers[0]);
            Assert.StartsWith("A:海渤--提单号查询  参数:BillNo", answers[1]);
            Assert.Contains("J:悠技--出口预配舱单详情查询  参数:billNo/vslName/voyage/messageId", answers[1]);
            Assert.DoesNotContain(Session.Wrong, string.Concat(answers));
        }

        [Fact]
        public void LineWithoutSlashEmptyLineAndUnknownLetterAreRefused()
        {
            Assert.Equal(new[] { Session.Wrong, Session.Wrong, Session.Wrong, "" }, Session.Run("foo\n\nx/z\n"));
        }
    }
}
