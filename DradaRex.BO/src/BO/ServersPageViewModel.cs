/*
 * Backs a server-picker page. It builds rows from the login model's enabled servers, marks the row
 * whose name matches the current login server, and narrows the shown list by a name prefix. The
 * full row array and the bound observable collection are kept apart: filtering and reloading
 * rebuild the collection from the array. Commands route the page's actions, and choosing writes
 * the selected name back to the login model before popping the page.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using DradaRex.Trade.Models;
using DradaRex.BO.Localization;
using System.Xml;
using System.Collections.Generic;

namespace DradaRex.BO
{
    public class ServersPageViewModel : ModelBase, IDisposable
    {
        private LoginPageViewModel _loginPageViewModel;
        private string _filterServers;

        /// <summary>
        /// Holds every enabled row, unfiltered; SelectedItem reads from here, so a selected row
        /// stays selected even while the filter hides it.
        /// </summary>
        private ServerDataItem[] _allServerItems;
        private ObservableCollection<ServerDataItem> _filteredServerItems;

        public ServersPageViewModel(LoginPageViewModel loginPageViewModel)
        {
            _loginPageViewModel = loginPageViewModel;

            _allServerItems = _loginPageViewModel.Servers.Where(s => s.Enabled).Select(s => new ServerDataItem(s)).ToArray();
            _filteredServerItems = new ObservableCollection<ServerDataItem>(_allServerItems);

            ServerDataItem current = _allServerItems.FirstOrDefault(s => s.ServerName == loginPageViewModel.Server);

            if (current != null)
                current.IsSelected = true;

            // Starts the list narrowed to a prefix taken from the current server's name.
            DoFilterServers(GetFilterBySelectedServer());

            OkCommand = new Xamarin.Forms.Command((page) => { this.DoChooseServer(page); });
            RefreshCommand = new Xamarin.Forms.Command(() => { this.DoRefreshServers(); });
            FilterCommand = new Xamarin.Forms.Command((filter) => { this.DoFilterServers(filter); });
        }

        public ObservableCollection<ServerDataItem> ServerItems
        {
            get { return _filteredServerItems; }
        }

        public ServerDataItem SelectedItem
        {
            get { return _allServerItems.FirstOrDefault(s => s.IsSelected); }
        }

        public Xamarin.Forms.Command OkCommand { get; private set; }
        public Xamarin.Forms.Command RefreshCommand { get; private set; }
        public Xamarin.Forms.Command FilterCommand { get; private set; }

        /// <summary>
        /// Builds the prefix from the part before the first hyphen, else the part before the first
        /// space, else the first three characters. For example "Demo-2" gives "Demo", "Live Main"
        /// gives "Live" and "Alpha" gives "Alp". A name of two characters or fewer comes back
        /// whole, and the filter then ignores it as too short.
        /// </summary>
        public string GetFilterBySelectedServer()
        {
            string server = _loginPageViewModel.Server;

            if (string.IsNullOrEmpty(server))
                return string.Empty;

            if (server.Length > 2)
            {
                string[] subStrings = server.Split('-');

                if (subStrings.Length > 1)
                    return subStrings[0];

                subStrings = server.Split(' ');

                if (subStrings.Length > 1)
                    return subStrings[0];

                return server.Substring(0, 3);
            }

            return server;
        }

        private void DoChooseServer(object page)
        {
            if (this.SelectedItem == null)
            {
                App.ShowErrorMessage(LocaleStrings.MSG_PleaseChooseTheServer);
                return;
            }

            _loginPageViewModel.SetCurrentServer(this.SelectedItem.ServerName);

            ((Xamarin.Forms.Page)page).Navigation.PopAsync();
        }

        /// <summary>
        /// Reloads servers through the login model behind a loading indicator. On any failure it
        /// shows the message and keeps the old rows; otherwise it rebuilds the rows, restores the
        /// selection by name and reapplies the last filter text.
        /// </summary>
        private async void DoRefreshServers()
        {
            string errorMessage = null;

            try
            {
                App.Controller.UserDialogService.ShowLoading();
                await _loginPageViewModel.ReloadServers();
            }
            catch (XmlException)
            {
                errorMessage = LocaleStrings.MSG_ConnectionProblem;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
            }

            // Runs after both catch blocks, so the indicator is dismissed whether or not the
            // reload failed.
            App.Controller.UserDialogService.HideLoading();

            if (errorMessage != null)
            {
                App.ShowErrorMessage(errorMessage);
                return;
            }

            _filteredServerItems.Clear();

            _allServerItems = _loginPageViewModel.Servers.Where(s => s.Enabled).Select(s => new ServerDataItem(s)).ToArray();

            foreach (ServerDataItem item in _allServerItems)
                _filteredServerItems.Add(item);

            ServerDataItem current = _allServerItems.FirstOrDefault(s => s.ServerName == _loginPageViewModel.Server);

            if (current != null)
                current.IsSelected = true;

            DoFilterServers(_filterServers);
        }

        /// <summary>
        /// Ignores input that is not a string. A blank filter is replaced by a fixed default
        /// prefix, and a filter under three characters leaves the list unchanged. Otherwise, rows
        /// whose lower-cased name starts with the lower-cased filter, deduplicated by name, replace
        /// the bound list. The raw text is stored first, even when it is then ignored, so a refresh
        /// reapplies it.
        /// </summary>
        private void DoFilterServers(object filter)
        {
            if ((filter != null) && (filter is string))
            {
                _filterServers = (string)filter;

                string filterString = (string)filter;

                if (string.IsNullOrWhiteSpace(filterString))
                    filterString = "TTFX";

                if (filterString.Length < 3)
                    return;

                filterString = filterString.ToLower();

                List<ServerDataItem> si = new List<ServerDataItem>();

                foreach (ServerDataItem sdi in _allServerItems.Distinct(new ServerDataItemComparer()))
                {
                    if (string.IsNullOrEmpty(filterString) || sdi.ServerName.ToLower().StartsWith(filterString))
                        si.Add(sdi);
                }

                _filteredServerItems.Clear();

                si.ForEach(item => { _filteredServerItems.Add(item); });
            }
        }
    
        public void Dispose()
        {
        }
    }
}
