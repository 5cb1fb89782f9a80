using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BELMEREL.Tests
{
    /// <summary>Each command typed at the prompt against the stand-in server.</summary>
    [Collection("stub")]
    public class CommandTests
    {
        readonly StubFixture stub;

        public CommandTests(StubFixture stub)
        {
            this.stub = stub;
        }

        /// <summary>Types the lines and checks that every one was handled and not refused.</summary>
        string[] Run(string lines)
        {
            string[] answers = Session.Run(lines, stub.Env);
            Assert.DoesNotContain(answers, a => a.Contains(Session.Wrong) || a.StartsWith("N|"));
            Assert.Equal("", answers.Last());
            return answers;
        }

        static IEnumerable<string> Bills(string answer)
        {
            return JArray.Parse(answer).Select(b => (string)b["提单号"]);
        }

        [Fact]
        public void A_BillGivesItsRecord_UnknownBillGivesEmpty()
        {
            string[] answers = Run("x/a/BL001\nx/a/NOSUCH\n");
            Assert.Equal(new[] { "BL001" }, Bills(answers[0]));
            Assert.Equal("TGHU1234567", (string)JArray.Parse(answers[0])[0]["集装箱"][0]["箱号"]);
            Assert.Equal("[]", answers[1]);
        }

        [Fact]
        public void B_ContainerGivesTheBillHoldingIt()
        {
            Assert.Equal(new[] { "BL002" }, Bills(Run("x/b/CSNU2000001\n")[0]));
        }

        [Fact]
        public void C_VesselAndVoyageGiveTheirBills()
        {
            Assert.Equal(new[] { "BL001", "BL002" }, Bills(Run("x/c/VSL1/V01\n")[0]));
        }

        [Fact]
        public void NoServerPrintsTheErrorAndShowsThePromptAgain()
        {
            // FreePort stops its listener before returning, so nothing listens on this port and
            // every request fails.
            string host = "http://127.0.0.1:" + StubFixture.FreePort();
            var env = new Dictionary<string, string> { ["HB_URL"] = host + "/api/General/PostSDW", ["NK_URL"] = host + "/api/v2" };
            // Run would fail on the N| answers, so Session.Run is called directly; the menu answer
            // shows the program still reads commands after two failures.
            string[] answers = Session.Run("x/a/BL001\nx/h/BL001/VSL1/V01/2xGP40\n|s\n", env);
            Assert.StartsWith("N|", answers[0]);
            Assert.StartsWith("N|", answers[1]);
            Assert.StartsWith("A:海渤", answers[2]);
        }

        [Fact]
        public void D_E_ContainerSizesAndKinds()
        {
            string[] answers = Run("x/d\nx/e\n");
            Assert.Contains("40", JObject.Parse(answers[0])["_embedded"]["containerSizeList"].Select(s => (string)s["name"]));
            Assert.Contains("GP", JObject.Parse(answers[1])["_embedded"]["containerKindList"].Select(k => (string)k["name"]));
        }

        [Fact]
        public void F_G_FxCompaniesAndCompaniesUnderTheLoginToken()
        {
            string[] answers = Run("x/f\nx/g\n");
            Assert.Contains("83", JArray.Parse(answers[0]).Select(c => (string)c["id"]));
            Assert.Equal("FORWARDER", (string)JArray.Parse(answers[1])[0]["type"]);
        }

        [Fact]
        public void H_CreatesOrders_EmptyBillSendsNothing()
        {
            // Pairs are written as count, x, kind and size, joined with &, and the order comes
            // back with each pair as separate count, kind and size.
            string[] answers = Run("x/h/BL001/VSL1/V01/2xGP40&1xHQ45\nx/h/BL002\nx/h\n");
            JObject order = JObject.Parse(answers[0]);
            Assert.NotNull((string)order["id"]);
            Assert.Equal("VSL1", (string)order["vessel"]);
            Assert.Equal("83", (string)order["fxCompany"]["id"]);
            Assert.Equal(new[] { "2GP40", "1HQ45" }, order["typeCountPairs"].Select(p => (string)p["count"] + p["kind"] + p["size"]));
            Assert.All(order["typeCountPairs"], p => Assert.NotNull((string)p["id"]));
            JObject billOnly = JObject.Parse(answers[1]);
            Assert.Equal("BL002", (string)billOnly["billNo"]);
            Assert.Empty(billOnly["typeCountPairs"]);
            Assert.NotEqual((string)order["id"], (string)billOnly["id"]);
            Assert.Equal("", answers[2]);
            // A pair without the x is refused, and Session.Run is used because Run rejects that
            // answer.
            Assert.Equal(new[] { Session.Wrong, "" }, Session.Run("x/h/BL003/VSL2/V07/2GP40\n", stub.Env));
        }

        [Fact]
        public void I_To_N_AnswerForTheBill_JWithOtherVoyageIsEmpty()
        {
            string[] answers = Run("x/i/BL001\nx/j/BL001/VSL1/V01/M001\nx/k/BL001\nx/l/BL001\nx/m/BL001\nx/n/BL001\nx/j/BL001/VSL1/V02/M001\n");
            JToken[] data = answers.Take(7).Select(a => JObject.Parse(a)["data"]).ToArray();
            Assert.Equal(2, (int)data[0][0]["ctnrCount"]);
            Assert.Equal("机械配件", (string)data[1][0]["goods"]);
            Assert.Equal("2026-12-01 08:30", (string)data[2][0]["arriveTime"]);
            Assert.Equal("已放行", (string)data[3][0]["releaseStatus"]);
            Assert.Equal("A01-02-03", (string)data[4][0]["yardPosition"]);
            Assert.Equal("已放行", (string)data[5][0]["releaseStatus"]);
            Assert.Empty(data[6]);
        }
    }
}
