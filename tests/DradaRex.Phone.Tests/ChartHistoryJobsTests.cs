/*
 * Drives the chart, history and deposits pages of the running app and checks what it draws, prints
 * and saves in its chartsettings file. Chart logs in and opens the chart tab on its restored
 * EURUSD M5 view, PickColour answers the colour popup, and Stored rereads the file on every use so
 * each assertion sees it as saved by then.
 */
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

        void LogIn()
        {
            _app.LogIn("demo", "demo123");
            _app.Show("*tab*");
        }

        /// <summary>The chart tab, freshly opened, with its restored symbol.</summary>
        void Chart()
        {
            LogIn();
            _app.Tap("tab " + L.GEN_Chart);
            _app.Show("(EURUSD)", "(M5)", "(canvas");
        }

        /// <summary>Picks the colour of the popup's first circle.</summary>
        void PickColour()
        {
            // The touch closes the popup; waiting for its marker to go keeps the next Tap off the
            // popup's drawing.
            _app.Show("--- popup ---", "(canvas");
            _app.Send("touch 69 69");
            _app.Screen = _app.ShowUntil(s => !s.Contains("--- popup ---"));
        }

        /// <summary>
        /// A property, so each use reads the file anew.
        /// </summary>
        string Stored => _app.Stored("chartsettings");

        string Output()
        {
            string output = null;
            // string.Join never returns null, so the condition holds at once; WaitFor only serves
            // to copy all output under its lock.
            _app.WaitFor(l => (output = string.Join("\n", l)) != null, "");
            return output;
        }

        [Fact]
        public void ChartLoadsTheChosenSymbolAndPeriodFromTheServer()
        {
            Chart();
            // Answer 2 of the symbol dialog is expected to be GBPUSD and answer 5 of the period
            // dialog H1.
            _app.Tap("(EURUSD)", "2");
            _app.Show("(GBPUSD)");
            _app.Tap("(M5)", "5");
            _app.Show("(H1)");
            _app.Printed("[loading] " + L.GEN_LoadingData);
            Assert.Contains("<Symbol>GBPUSD</Symbol>", Stored);
            Assert.Contains("<Period>H1</Period>", Stored);
            // A horizontal line starts in the middle of the bars in view: GBPUSD's, not EURUSD's.
            _app.Tap("(Tools)");
            _app.Show("== " + L.GEN_Tools + " ==");
            _app.Tap("(Add)", "1");
            _app.Show("(Tools)");
            // The first stored Value is the new line's price, written with a dot, hence the
            // invariant culture.
            decimal middle = decimal.Parse(Regex.Match(Stored, "<Value>([\\d.]+)<").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            Assert.InRange(middle, 1.2m, 1.35m);
            // The chart is drawn onto a real surface: background, grid, axes, text and bars give many colours.
            Assert.True(int.Parse(Regex.Match(_app.Screen, @"\(canvas \d+x\d+, (\d+) colours\)").Groups[1].Value) > 10, _app.Screen);
            // Neither an alert nor a line starting with ! may appear anywhere in the output;
            // (^|\n) anchors both to line starts of the joined text.
            Assert.DoesNotMatch(@"(^|\n)(\[alert\]|!)", Output());
        }

        [Fact]
        public void EachIndicatorIsAddedTakesANewColourAndIsRemoved()
        {
            Chart();
            _app.Tap("(Indicators)");
            for (int i = 1; i <= 16; i++)
            {
                _app.Show("== " + L.GEN_Indicators + " ==");
                // Counts rows before adding, so the wait below knows when the new indicator's row
                // has been drawn.
                int rows = Regex.Matches(_app.Screen, "Remove.png").Count;
                _app.Tap("(Add)", i.ToString());
                _app.Screen = _app.ShowUntil(s => Regex.Matches(s, "Remove.png").Count > rows);
                // Taps the number of the last line that starts with an item, the row the new
                // indicator is expected to take, to open its settings.
                _app.Send("tap " + Regex.Match(_app.Screen.Split('\n').Last(l => l.StartsWith("[")), @"\d+").Value);
                _app.Show("(" + L.GEN_OK + ")");
                // Tap matches any part of a line, so "olor" finds the colour field.
                _app.Tap("olor");
                PickColour();
                _app.Tap("(" + L.GEN_OK + ")");
            }
            _app.Show("== " + L.GEN_Indicators + " ==");
            Assert.Equal(16, Regex.Matches(Stored, "<Indicator ").Count);
            // Each of the 16 picked the popup's first colour, so it is stored 16 times.
            Assert.Equal(16, Regex.Matches(Stored, "#25C5DB").Count);
            for (int i = 16; i > 0; i--)
            {
                // Removes the first row each time and waits for the count to drop below i before
                // the next tap.
                _app.Tap("Remove.png");
                _app.Screen = _app.ShowUntil(s => Regex.Matches(s, "Remove.png").Count < i);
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
                _app.Show("(Tools)");
                _app.Tap("(Tools)");
                _app.Show("== " + L.GEN_Tools + " ==");
                _app.Tap("(Add)", (i + 1).ToString());
                _app.Show("(Tools)");
                _app.Tap("(Tools)");
                _app.Show(tools[i] + " M5");
                _app.Tap(tools[i] + " M5");
                _app.Show("Header | " + tools[i]);
                // The header line's dialog is answered with "1 " and the new name.
                _app.Tap("Header |", "1 My " + tools[i]);
                _app.Show("Header | My " + tools[i]);
                _app.Tap("Color");
                PickColour();
                _app.Tap("(" + L.GEN_OK + ")");
                _app.Show("My " + tools[i]);
                _app.Send("back");
            }
            // Each renamed header must be followed by the picked colour in the stored file.
            Assert.Equal(4, Regex.Matches(Stored, "<Header>My .*</Header>\\s*<Color>#FF25C5DB<").Count);

            // Stored without indicators, the tools come back on the next start; then each is removed.
            _app.Restart();
            _app.Show("| demo |", L.BTN_Login);
            // The app starts on the saved logins list; its Login button logs demo in without
            // typing.
            _app.Tap(L.BTN_Login);
            _app.Show("*tab*");
            _app.Tap("tab " + L.GEN_Chart);
            _app.Show("(Tools)");
            _app.Tap("(Tools)");
            _app.Show(tools.Select(t => "My " + t).ToArray());
            for (int i = 4; i > 0; i--)
            {
                _app.Tap("Remove.png");
                _app.Screen = _app.ShowUntil(s => Regex.Matches(s, "Remove.png").Count < i);
            }
            Assert.Contains("<Tools></Tools>", Stored);
        }

        [Fact]
        public void TradeHistoryShowsTheClosedTradeForTodayWeekMonthAndYear()
        {
            LogIn();
            _app.Tap("EURUSD");
            _app.Show("[" + L.GEN_BUY + "]");
            _app.Tap("[" + L.GEN_BUY + "]");
            _app.Show("[" + L.GEN_ClosePosition + "]");
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Show(L.GEN_CloseVolume);
            // The close page has a button of the same text; this second tap confirms the close.
            _app.Tap("[" + L.GEN_ClosePosition + "]");
            _app.Printed(L.MSG_PositionClosed);
            _app.Show("tab " + L.GEN_History);
            _app.Tap("tab " + L.GEN_History);
            _app.Show("*" + L.GEN_Today + "*");
            _app.Tap("(" + L.GEN_Refresh + ")");
            _app.Show("EURUSD  " + L.GEN_BUY.ToUpper() + "  0.10");
            // The segmented control's item number is found by the line holding its Year segment.
            string segments = PhoneAppTests.Item(_app.Screen, L.GEN_Year);
            for (int i = 1; i <= 3; i++)
            {
                // pick 1 to 3 is expected to select Week, Month and Year in turn; the chosen one
                // is drawn between asterisks and the closed trade must stay listed.
                _app.Send($"pick {segments} {i}");
                _app.Show("*" + new[] { L.GEN_Week, L.GEN_Month, L.GEN_Year }[i - 1] + "*", "EURUSD  " + L.GEN_BUY.ToUpper() + "  0.10");
            }
        }

        [Fact]
        public void DepositsShowTheServersBalanceOperationsAndOpenTheDepositPage()
        {
            LogIn();
            _app.Show("] menu");
            _app.Tap("menu");
            _app.Show("[" + L.GEN_Deposits + "]");
            _app.Tap("[" + L.GEN_Deposits + "]");
            _app.Show("== " + L.GEN_Deposits + " ==", "[" + L.GEN_Deposit + "]");
            _app.Tap("(" + L.GEN_Refresh + ")");
            _app.Show(L.GEN_Deposits + ":\n10,000.00", "| 10,000.00 |");
            _app.Send("pick " + PhoneAppTests.Item(_app.Screen, L.GEN_All) + " 2");
            _app.Show("*" + L.GEN_All + "*", "| 10,000.00 |");
            _app.Tap("[" + L.GEN_Deposit + "]");
            _app.Printed("open http://localhost/deposit");
            // Printed only waited for the link's start; the whole query must name an account
            // number, demo and 1000.
            Assert.Matches(@"open http://localhost/deposit\?account=\d+&name=demo&amount=1000", Output());
        }

        public void Dispose() => _app.Dispose();
    }
}
