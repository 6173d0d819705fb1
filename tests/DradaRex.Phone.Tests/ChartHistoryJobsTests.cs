using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using L = DradaRex.BO.Localization.LocaleStrings;

namespace DradaRex.Phone.Tests
{
    /// <summary>
    /// The chart and history jobs of the phone app on the phone stand-in against the local server, driven by
    /// taps on its pages: chart, indicators, drawing tools, trade history, deposits.
    /// </summary>
    public sealed class ChartHistoryJobsTests : IDisposable
    {
        readonly PhoneAppTests _app = new PhoneAppTests();
        string _screen;

        string Show(params string[] texts) => _screen = _app.ShowUntil(s => texts.All(s.Contains));

        void Tap(string text, params string[] answers)
        {
            string item = PhoneAppTests.Item(_screen, text);
            Assert.True(item != "", "no item " + text + ":\n" + _screen);
            _app.Send(new[] { "tap " + item }.Concat(answers).ToArray());
        }

        void Printed(string text) => _app.WaitFor(l => l.Any(x => x != null && x.Contains(text)), text);

        void LogIn()
        {
            _app.LogIn("demo", "demo123");
            Show("*tab*");
        }

        /// <summary>The chart tab with its restored symbol, touched once so its page is laid out as on the device.</summary>
        void Chart()
        {
            LogIn();
            Tap("tab " + L.GEN_Chart);
            Show("(EURUSD)", "(M5)", "(canvas");
            _app.Send("touch 10 10");
        }

        /// <summary>Picks the colour of the popup's first circle.</summary>
        void PickColour()
        {
            Show("--- popup ---", "(canvas");
            _app.Send("touch 69 69");
            _screen = _app.ShowUntil(s => !s.Contains("--- popup ---"));
        }

        string Stored => _app.Stored("chartsettings");

        string Output()
        {
            string output = null;
            _app.WaitFor(l => (output = string.Join("\n", l)) != null, "");
            return output;
        }

        [Fact]
        public void ChartLoadsTheChosenSymbolAndPeriodFromTheServer()
        {
            Chart();
            Tap("(EURUSD)", "2");
            Show("(GBPUSD)");
            Tap("(M5)", "5");
            Show("(H1)");
            Printed("[loading] " + L.GEN_LoadingData);
            Assert.Contains("<Symbol>GBPUSD</Symbol>", Stored);
            Assert.Contains("<Period>H1</Period>", Stored);
            // A horizontal line starts in the middle of the bars in view: GBPUSD's, not EURUSD's.
            Tap("(Tools)");
            Show("== " + L.GEN_Tools + " ==");
            Tap("(Add)", "1");
            Show("(Tools)");
            decimal middle = decimal.Parse(Regex.Match(Stored, "<Value>([\\d.]+)<").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(middle, 1.2m, 1.35m);
            // The chart is drawn onto a real surface: background, grid, axes, text and bars give many colours.
            Assert.True(int.Parse(Regex.Match(_screen, @"\(canvas \d+x\d+, (\d+) colours\)").Groups[1].Value) > 10, _screen);
            Assert.DoesNotMatch(@"(^|\n)(\[alert\]|!)", Output());
        }

        [Fact]
        public void EachIndicatorIsAddedTakesANewColourAndIsRemoved()
        {
            Chart();
            Tap("(Indicators)");
            for (int i = 1; i <= 16; i++)
            {
                Show("== " + L.GEN_Indicators + " ==");
                int rows = Regex.Matches(_screen, "Remove.png").Count;
                Tap("(Add)", i.ToString());
                _screen = _app.ShowUntil(s => Regex.Matches(s, "Remove.png").Count > rows);
                _app.Send("tap " + Regex.Match(_screen.Split('\n').Last(l => l.StartsWith("[")), @"\d+").Value);
                Show("(" + L.GEN_OK + ")");
                Tap("olor");
                PickColour();
                Tap("(" + L.GEN_OK + ")");
            }
            Show("== " + L.GEN_Indicators + " ==");
            Assert.Equal(16, Regex.Matches(Stored, "<Indicator ").Count);
            Assert.Equal(16, Regex.Matches(Stored, "#25C5DB").Count);
            for (int i = 16; i > 0; i--)
            {
                Tap("Remove.png");
                _screen = _app.ShowUntil(s => Regex.Matches(s, "Remove.png").Count < i);
            }
            Assert.Contains("<Indicators></Indicators>", Stored);
        }

        [Fact]
        public void EachDrawingToolIsAddedRenamedRecolouredAndRemovedAndTheRestComeBackAfterARestart()
        {
            Chart();
            string[] tools = { "Horizontal line", "Vertical line", "Trend line", "Fibonacci lines" };
            for (int i = 0; i < tools.Length; i++)
            {
                Show("(Tools)");
                Tap("(Tools)");
                Show("== " + L.GEN_Tools + " ==");
                Tap("(Add)", (i + 1).ToString());
                Show("(Tools)");
                Tap("(Tools)");
                Show(tools[i] + " M5");
                Tap(tools[i] + " M5");
                Show("Header | " + tools[i]);
                Tap("Header |", "1 My " + tools[i]);
                Show("Header | My " + tools[i]);
                Tap("Color");
                PickColour();
                Tap("(" + L.GEN_OK + ")");
                Show("My " + tools[i]);
                _app.Send("back");
            }
            Assert.Equal(4, Regex.Matches(Stored, "<Header>My .*</Header>\\s*<Color>#FF25C5DB<").Count);

            // Stored without indicators, the tools come back on the next start; then each is removed.
            _app.Restart();
            Show("| demo |", L.BTN_Login);
            Tap(L.BTN_Login);
            Show("*tab*");
            Tap("tab " + L.GEN_Chart);
            Show("(Tools)");
            Tap("(Tools)");
            Show(tools.Select(t => "My " + t).ToArray());
            for (int i = 4; i > 0; i--)
            {
                Tap("Remove.png");
                _screen = _app.ShowUntil(s => Regex.Matches(s, "Remove.png").Count < i);
            }
            Assert.Contains("<Tools></Tools>", Stored);
        }

        [Fact]
        public void TradeHistoryShowsTheClosedTradeForTodayWeekMonthAndYear()
        {
            LogIn();
            Tap("EURUSD");
            Show("[" + L.GEN_BUY + "]");
            Tap("[" + L.GEN_BUY + "]");
            Show("[" + L.GEN_ClosePosition + "]");
            Tap("[" + L.GEN_ClosePosition + "]");
            Show(L.GEN_CloseVolume);
            Tap("[" + L.GEN_ClosePosition + "]");
            Printed(L.MSG_PositionClosed);
            Show("tab " + L.GEN_History);
            Tap("tab " + L.GEN_History);
            Show("*" + L.GEN_Today + "*");
            Tap("(" + L.GEN_Refresh + ")");
            Show("EURUSD  " + L.GEN_BUY.ToUpper() + "  0.10");
            string segments = PhoneAppTests.Item(_screen, L.GEN_Year);
            for (int i = 1; i <= 3; i++)
            {
                _app.Send($"pick {segments} {i}");
                Show("*" + new[] { L.GEN_Week, L.GEN_Month, L.GEN_Year }[i - 1] + "*", "EURUSD  " + L.GEN_BUY.ToUpper() + "  0.10");
            }
        }

        [Fact]
        public void DepositsShowTheServersBalanceOperationsAndOpenTheDepositPage()
        {
            Show("(read-only)");
            _app.Store("servers", $@"<Servers><Server Enabled=""True"" Name=""Local"" Address=""127.0.0.1:{_app.Port}"" UrlDeposit=""https://bank.example/@accountId/@amount"" /></Servers>");
            _app.Restart();
            LogIn();
            Show("] menu");
            Tap("menu");
            Show("[" + L.GEN_Deposits + "]");
            Tap("[" + L.GEN_Deposits + "]");
            Show("== " + L.GEN_Deposits + " ==", "[" + L.GEN_Deposit + "]");
            Tap("(" + L.GEN_Refresh + ")");
            Show(L.GEN_Deposits + ":\n10,000.00", "| 10,000.00 |");
            _app.Send("pick " + PhoneAppTests.Item(_screen, L.GEN_All) + " 2");
            Show("*" + L.GEN_All + "*", "| 10,000.00 |");
            Tap("[" + L.GEN_Deposit + "]");
            Printed("open https://bank.example/");
            Assert.Matches(@"open https://bank\.example/\d+/1000", Output());
        }

        public void Dispose() => _app.Dispose();
    }
}
