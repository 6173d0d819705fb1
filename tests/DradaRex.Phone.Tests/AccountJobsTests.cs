/*
 * Runs the phone app's login and account pages end to end through one PhoneAppTests instance,
 * which owns a running app and server, and checks the drawn screen, the printed output or the
 * files the app stores. Tap and Type look up item numbers in _app.Screen, the last drawing kept,
 * so every tap follows a Show, Menu or ShowUntil that drew the page it acts on.
 */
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
        /// <summary>
        /// xUnit builds a new test class instance for each fact, so each test gets its own app,
        /// server, port and settings folder, all ended in Dispose.
        /// </summary>
        readonly PhoneAppTests _app = new PhoneAppTests();

        /// <summary>
        /// Item finds the number of the first line in the last drawn Screen that holds the field's
        /// text, so the page must have been drawn first.
        /// </summary>
        void Type(string field, string text) => _app.Send($"type {PhoneAppTests.Item(_app.Screen, field)} {text}");

        void Menu(string entry)
        {
            _app.Show("] menu");
            _app.Tap("menu");
            _app.Show("[" + entry + "]");
            _app.Tap("[" + entry + "]");
            // Waits until the entry's bracketed text is gone, which means the menu has closed on
            // the new page, and keeps that drawing so the next Tap reads its item numbers rather
            // than the menu's.
            _app.Screen = _app.ShowUntil(s => !s.Contains("[" + entry + "]"));
        }

        /// <summary>The stored server list (the one the app downloads otherwise): the local server, again, and one turned off.</summary>
        void StoreServers()
        {
            // Waits for the login page, then writes the list into the settings folder, which
            // Restart's new process starts from.
            _app.Show("(read-only)");
            string address = "127.0.0.1:" + _app.Port;
            // All three entries share one address and differ only in Enabled and Name, so the
            // servers page is checked by name; the disabled one must not be listed.
            _app.Store("servers", $@"<Servers><Server Enabled=""True"" Name=""Local"" Address=""{address}"" />
<Server Enabled=""True"" Name=""Local two"" Address=""{address}"" /><Server Enabled=""False"" Name=""Local off"" Address=""{address}"" /></Servers>");
            // Restart starts the app with no --server argument, so it takes its server from the
            // stored list.
            _app.Restart();
        }

        void LogIn()
        {
            _app.LogIn("demo", "demo123");
            _app.Show("*tab*");
        }

        [Fact]
        public void SavedLoginsListAfterALoginLogInWithOneDeleteOneAfterTheConfirmAndGoToANewLogin()
        {
            LogIn();
            Menu(L.GEN_Logout);
            _app.Show("| demo |", L.BTN_Login);
            Assert.DoesNotContain("demo123", _app.Stored("logins"));
            _app.Tap(L.BTN_Login);
            _app.Show("*tab*");
            Menu(L.GEN_Logout);
            _app.Show("| demo |");
            // The first Close tap answers its dialog with 0 and the second with 1; only after the
            // second does the test wait for the demo row to leave.
            _app.Tap("<Close.png>", "0");
            _app.Tap("<Close.png>", "1");
            _app.Screen = _app.ShowUntil(s => !s.Contains("| demo |"));
            _app.Tap("(Add)");
            _app.Show("(read-only)", L.BTN_RegisterDemoUser);
        }

        [Fact]
        public void LoginFormTakesTheServerChosenFromTheStoredListAndRefusesAnEmptyLoginOrPassword()
        {
            _app.Show("(read-only)");
            _app.Tap("[...]");
            _app.Show("== " + L.GEN_Servers + " ==");
            _app.Tap("127.0.0.1:" + _app.Port);
            _app.LogIn("", "");
            _app.Printed(L.ERR_InvalidLoginOrPassword);
            _app.LogIn("demo", "");
            // Printed would already pass on the first refusal's line, so the lines holding the
            // error are counted until there are two.
            _app.WaitFor(l => l.Count(x => x != null && x.Contains(L.ERR_InvalidLoginOrPassword)) == 2, "second refusal");
        }

        [Fact]
        public void ServersPageShowsTheStoredEnabledServersAndKeepsTheChosenOne()
        {
            StoreServers();
            _app.Show("Server: Local (read-only)");
            _app.Tap("[...]");
            _app.Show("Local two");
            Assert.DoesNotContain("Local off", _app.Screen);
            _app.Tap("Local two");
            _app.Show("Server: Local two (read-only)");
            _app.Restart();
            _app.Show("Server: Local two (read-only)");
        }

        /// <summary>Taps the Login button of the saved login's row.</summary>
        void Enter(string login)
        {
            _app.Show("| " + login + " |");
            // The row's Login button is two items after the row itself: a row drawn as [7] gets
            // tap 9.
            _app.Send("tap " + (int.Parse(PhoneAppTests.Item(_app.Screen, "| " + login + " |")) + 2));
            _app.Show("*tab*");
        }

        [Fact]
        public void DemoAccountRegistrationCreatesTheAccountOnTheServerLogsInWithItAndJoinsTheSavedLogins()
        {
            LogIn();
            Menu(L.GEN_Logout);
            _app.Show("(Add)");
            _app.Tap("(Add)");
            _app.Show(L.BTN_RegisterDemoUser);
            _app.Tap(L.BTN_RegisterDemoUser);
            _app.Show(L.GEN_Register);
            Type(L.GEN_Name, "alice");
            Type(L.GEN_Password, "alice123");
            Type(L.GEN_Email, "alice@mail.example");
            _app.Tap(L.GEN_Register);
            _app.Show("*tab*");
            Menu(L.GEN_Account);
            _app.Show(L.GEN_Balance, "alice");
            // The account id is the number on the line after the label.
            string id = Regex.Match(_app.Screen, L.GEN_AccountID + @":\n(\d+)").Groups[1].Value;
            _app.Tap("[" + L.GEN_ChangePassword + "]");
            // Show returns the drawing it matched, so the field number comes from the change
            // password page; current, new, repeat and the button follow, e.g. type 12, 13, 14 and
            // tap 15.
            int field = int.Parse(PhoneAppTests.Item(_app.Show(L.GEN_CurrentPassword), L.GEN_CurrentPassword));
            _app.Send($"type {field} alice123", $"type {field + 1} alice456", $"type {field + 2} alice456", $"tap {field + 3}");
            _app.Printed(L.MSG_PasswordChangedSuccessfully);
            Menu(L.GEN_Logout);
            _app.Show("| demo |", "| " + id + " |");
            _app.Restart();
            // Enter types nothing, so after the restart both saved rows are expected to log in by
            // themselves, the new account's with its changed password.
            Enter(id);
            Menu(L.GEN_Logout);
            Enter("demo");
        }

        [Fact]
        public void AccountFollowsTheServerOpensDepositAndStatementsAndLogsOut()
        {
            LogIn();
            Menu(L.GEN_Account);
            string equity = L.GEN_Equity + ":\n10,000.00";
            _app.Show(equity);
            Menu(L.GEN_Rates);
            _app.Show("EURUSD");
            _app.Tap("EURUSD");
            _app.Show("[" + L.GEN_BUY);
            _app.Tap("[" + L.GEN_BUY);
            Menu(L.GEN_Account);
            // The account page refreshes from the server: the test waits until the open trade has
            // moved equity off 10,000.00 while balance still shows it.
            _app.Screen = _app.ShowUntil(s => s.Contains(L.GEN_Balance + ":\n10,000.00") && !s.Contains(equity));
            string id = Regex.Match(_app.Screen, L.GEN_AccountID + @":\n(\d+)").Groups[1].Value;
            _app.Tap("[" + L.GEN_Deposit + "]");
            _app.Printed("open http://localhost/deposit?account=" + id + "&name=demo&amount=1000");
            _app.Tap("[Client Banking");
            _app.Printed("open http://localhost/statements?account=" + id + "&name=demo");
            _app.Tap("(" + L.GEN_Logout + ")");
            _app.Show("(Add)", "demo | 127.0.0.1", L.BTN_Login);
        }

        [Fact]
        public void ChangePasswordRefusesAWrongCurrentAndAnInvalidNewOneThenTheNextLoginNeedsTheNew()
        {
            LogIn();
            Menu(L.GEN_Account);
            _app.Show("[" + L.GEN_ChangePassword + "]");
            _app.Tap("[" + L.GEN_ChangePassword + "]");
            int field = int.Parse(PhoneAppTests.Item(_app.Show(L.GEN_CurrentPassword), L.GEN_CurrentPassword));
            // Order matters: both refusals must leave demo123 as the current password for the
            // third change to succeed.
            foreach (var change in new[] { Tuple.Create("bad", "newpass1", L.ERR_InvalidCurrentPassword), Tuple.Create("demo123", "abc", L.ERR_InvalidNewPassword),
                Tuple.Create("demo123", "newpass1", L.MSG_PasswordChangedSuccessfully) })
            {
                _app.Send($"type {field} {change.Item1}", $"type {field + 1} {change.Item2}", $"type {field + 2} {change.Item2}", $"tap {field + 3}");
                _app.Printed(change.Item3);
            }
            _app.Send("back");
            _app.Show("(" + L.GEN_Logout + ")");
            _app.Tap("(" + L.GEN_Logout + ")");
            _app.Show("(Add)");
            _app.Tap("(Add)");
            _app.LogIn("demo", "demo123");
            _app.Printed(L.ERR_InvalidLoginOrPassword);
            _app.LogIn("demo", "newpass1");
            _app.Show("*tab*");
        }

        [Fact]
        public void SettingsThemeAndChartColourPickedInThePopupAreKeptAcrossARestart()
        {
            Menu(L.GEN_Settings);
            _app.Show(L.GEN_Theme);
            _app.Tap(L.GEN_Theme, "2");
            _app.Show(L.GEN_ThemeDark);
            _app.Tap(L.GEN_Chart);
            _app.Show(L.CHART_PriceUp);
            _app.Tap(L.CHART_PriceUp);
            _app.Show("--- popup ---");
            // The popup's canvas is 250 units, 656 pixels: five colours a row, 129 pixels each
            // from 5; the second of the second row (#ff7000) is centred at 198,198.
            _app.Send("touch 198 198");
            // The touch itself closes the popup; OK is tapped only once a drawing without it is
            // kept.
            _app.Screen = _app.ShowUntil(s => !s.Contains("--- popup ---"));
            _app.Tap("(" + L.GEN_OK + ")");
            _app.Show(L.GEN_ThemeDark);
            _app.Restart();
            Menu(L.GEN_Settings);
            _app.Show(L.GEN_ThemeDark);
            // The stored colour has eight hex digits, FF ahead of the picked ff7000.
            Assert.Contains("<ColorUp>#FFFF7000</ColorUp>", _app.Stored("uisettings"));
        }

        public void Dispose() => _app.Dispose();
    }
}
