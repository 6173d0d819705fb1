using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;
using L = DradaRex.BO.Localization.LocaleStrings;

namespace DradaRex.Phone.Tests
{
    /// <summary>
    /// The account jobs of the phone app on the phone stand-in against the local server, driven by
    /// taps on its pages: saved logins, the login form, servers, demo account, account, password, settings.
    /// </summary>
    public sealed class AccountJobsTests : IDisposable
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

        void Type(string field, string text) => _app.Send($"type {PhoneAppTests.Item(_screen, field)} {text}");

        void Menu(string entry)
        {
            Show("] menu");
            Tap("menu");
            Show("[" + entry + "]");
            Tap("[" + entry + "]");
            _screen = _app.ShowUntil(s => !s.Contains("[" + entry + "]"));
        }

        void Printed(string text) => _app.WaitFor(l => l.Any(x => x != null && x.Contains(text)), text);

        /// <summary>The stored server list (the one the app downloads otherwise): the local server with its web pages, again plain, and one turned off.</summary>
        void StoreServers()
        {
            Show("(read-only)");
            string address = "127.0.0.1:" + _app.Port;
            _app.Store("servers", $@"<Servers><Server Enabled=""True"" Name=""Local"" Address=""{address}"" UrlDeposit=""https://bank.example/@accountId/@amount"" UrlStatements=""https://bank.example/@accountName"" />
<Server Enabled=""True"" Name=""Local two"" Address=""{address}"" /><Server Enabled=""False"" Name=""Local off"" Address=""{address}"" /></Servers>");
            _app.Restart();
        }

        void LogIn()
        {
            _app.LogIn("demo", "demo123");
            Show("*tab*");
        }

        [Fact]
        public void SavedLoginsListAfterALoginLogInWithOneDeleteOneAfterTheConfirmAndGoToANewLogin()
        {
            LogIn();
            Menu(L.GEN_Logout);
            Show("| demo |", L.BTN_Login);
            Assert.DoesNotContain("demo123", _app.Stored("logins"));
            Tap(L.BTN_Login);
            Show("*tab*");
            Menu(L.GEN_Logout);
            Show("| demo |");
            Tap("<Close.png>", "0");
            Tap("<Close.png>", "1");
            _screen = _app.ShowUntil(s => !s.Contains("| demo |"));
            Tap("(Add)");
            Show("(read-only)", L.BTN_RegisterDemoUser);
        }

        [Fact]
        public void LoginFormTakesTheServerChosenFromTheStoredListAndRefusesAnEmptyLoginOrPassword()
        {
            Show("(read-only)");
            Tap("[...]");
            Show("== " + L.GEN_Servers + " ==");
            Tap("127.0.0.1:" + _app.Port);
            _app.LogIn("", "");
            Printed(L.ERR_InvalidLoginOrPassword);
            _app.LogIn("demo", "");
            _app.WaitFor(l => l.Count(x => x != null && x.Contains(L.ERR_InvalidLoginOrPassword)) == 2, "second refusal");
        }

        [Fact]
        public void ServersPageShowsTheStoredEnabledServersAndKeepsTheChosenOne()
        {
            StoreServers();
            Show("Server: Local (read-only)");
            Tap("[...]");
            Show("Local two");
            Assert.DoesNotContain("Local off", _screen);
            Tap("Local two");
            Show("Server: Local two (read-only)");
            _app.Restart();
            Show("Server: Local two (read-only)");
        }

        [Fact]
        public void DemoAccountRegistrationCreatesTheAccountOnTheServerAndLogsInWithIt()
        {
            Show(L.BTN_RegisterDemoUser);
            Tap(L.BTN_RegisterDemoUser);
            Show(L.GEN_Register);
            Type(L.GEN_Name, "alice");
            Type(L.GEN_Password, "alice123");
            Type(L.GEN_Email, "alice@mail.example");
            Tap(L.GEN_Register);
            Show("*tab*");
            Menu(L.GEN_Account);
            Show(L.GEN_Balance, "alice");
        }

        [Fact]
        public void AccountFollowsTheServerOpensDepositAndStatementsAndLogsOut()
        {
            StoreServers();
            LogIn();
            Menu(L.GEN_Account);
            string equity = L.GEN_Equity + ":\n10,000.00";
            Show(equity);
            Menu(L.GEN_Rates);
            Show("EURUSD");
            Tap("EURUSD");
            Show("[" + L.GEN_BUY);
            Tap("[" + L.GEN_BUY);
            Menu(L.GEN_Account);
            _screen = _app.ShowUntil(s => s.Contains(L.GEN_Balance + ":\n10,000.00") && !s.Contains(equity));
            string id = Regex.Match(_screen, L.GEN_AccountID + @":\n(\d+)").Groups[1].Value;
            Tap("[" + L.GEN_Deposit + "]");
            Printed("open https://bank.example/" + id + "/1000");
            Tap("[Client Banking");
            Printed("open https://bank.example/demo");
            Tap("(" + L.GEN_Logout + ")");
            Show("(Add)", "demo | Local", L.BTN_Login);
        }

        [Fact]
        public void ChangePasswordRefusesAWrongCurrentAndAnInvalidNewOneThenTheNextLoginNeedsTheNew()
        {
            LogIn();
            Menu(L.GEN_Account);
            Show("[" + L.GEN_ChangePassword + "]");
            Tap("[" + L.GEN_ChangePassword + "]");
            int field = int.Parse(PhoneAppTests.Item(Show(L.GEN_CurrentPassword), L.GEN_CurrentPassword));
            foreach (var change in new[] { Tuple.Create("bad", "newpass1", L.ERR_InvalidCurrentPassword), Tuple.Create("demo123", "abc", L.ERR_InvalidNewPassword),
                Tuple.Create("demo123", "newpass1", L.MSG_PasswordChangedSuccessfully) })
            {
                _app.Send($"type {field} {change.Item1}", $"type {field + 1} {change.Item2}", $"type {field + 2} {change.Item2}", $"tap {field + 3}");
                Printed(change.Item3);
            }
            _app.Send("back");
            Show("(" + L.GEN_Logout + ")");
            Tap("(" + L.GEN_Logout + ")");
            Show("(Add)");
            Tap("(Add)");
            _app.LogIn("demo", "demo123");
            Printed(L.ERR_InvalidLoginOrPassword);
            _app.LogIn("demo", "newpass1");
            Show("*tab*");
        }

        [Fact]
        public void SettingsThemeAndChartColourPickedInThePopupAreKeptAcrossARestart()
        {
            Menu(L.GEN_Settings);
            Show(L.GEN_Theme);
            Tap(L.GEN_Theme, "2");
            Show(L.GEN_ThemeDark);
            Tap(L.GEN_Chart);
            Show(L.CHART_PriceUp);
            Tap(L.CHART_PriceUp);
            Show("--- popup ---");
            // The popup's canvas is 250 units, 656 pixels: five colours a row, 129 pixels each
            // from 5; the second of the second row (#ff7000) is centred at 198,198.
            _app.Send("touch 198 198");
            _screen = _app.ShowUntil(s => !s.Contains("--- popup ---"));
            Tap("(" + L.GEN_OK + ")");
            Show(L.GEN_ThemeDark);
            _app.Restart();
            Menu(L.GEN_Settings);
            Show(L.GEN_ThemeDark);
            Assert.Contains("<ColorUp>#FFFF7000</ColorUp>", _app.Stored("uisettings"));
        }

        public void Dispose() => _app.Dispose();
    }
}
