/*
 * Update dialog that, as soon as it is constructed, downloads an XML manifest, reads its version,
 * date, download URL and description, and shows the description as HTML in an embedded browser.
 * The Load button downloads the text at that URL into MSFData and closes the window, so callers
 * read MSFData after the window closes. Any failure in either step shows a message box and closes
 * the window.
 */
using System;
using System.Net.Http;
using System.Windows;
using System.Xml;
using System.ComponentModel;
using System.Windows.Input;

namespace MsFirmwareUpdater
{
    /// <summary>
    /// Interaction logic for UpdateWindow.xaml
    /// </summary>
    public partial class UpdateWindow : Window
    {
        public string Version { get; set; }
        public string ReleaseDate { get; set; }
        public string Url { get; set; }
        public string Description { get; set; }
        public string MSFData { get; set; }

        public UpdateWindow()
        {
            InitializeComponent();
            // Load is async void, so the constructor returns before the manifest arrives, and the
            // properties stay null until then.
            Load();
        }

        async void Load()
        {
            try
            {
                string response;
                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage res = await client.GetAsync("https://www.lanvorix.com/updates/msfupdaterUpdates.xml"))
                    response = await res.Content.ReadAsStringAsync();
                XmlDataDocument data = new XmlDataDocument();
                // Setting the resolver to null stops the parser from fetching external DTDs or
                // entities named in the downloaded XML.
                data.XmlResolver = null;
                data.LoadXml(response);
                // Only the first matching element is used; a missing tag makes the indexer return
                // null, and the exception ends in the catch below.
                Version = data.GetElementsByTagName("version")[0].InnerText;
                ReleaseDate = data.GetElementsByTagName("date")[0].InnerText;
                Url = data.GetElementsByTagName("url")[0].InnerText;
                XmlNodeList desc = data.GetElementsByTagName("description");

                // InnerXml keeps child markup, so HTML tags inside the description are rendered by
                // the browser rather than shown as text.
                Description = desc[0].InnerXml;
                // The properties raise no change notifications, so clearing and resetting
                // DataContext makes the bindings read the new values.
                DataContext = null;
                DataContext = this;
                browser.NavigateToString("<div style=\"color:#333\">" + Description + "</div>");
            }
            catch
            {
                MessageBox.Show("Can't load the version data");
                Close();
            }
        }

        async void btnLoad_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IsEnabled = false;

                using (HttpClient client = new HttpClient())
                using (HttpResponseMessage res = await client.GetAsync(Url))
                    MSFData = await res.EnsureSuccessStatusCode().Content.ReadAsStringAsync();
                MessageBox.Show("Database downloaded!");
                Close();
            }
            catch
            {
                MessageBox.Show("Can't get the msf db");
                Close();
            }

            IsEnabled = true;
        }
        private void ChangeLog_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes the window.
            if (e.Key == Key.Escape) Close();
        }
    }
}
