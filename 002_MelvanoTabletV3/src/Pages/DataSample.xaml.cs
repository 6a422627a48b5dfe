/*
 * Fills the page's card list with system users each time the page appears. OnAppearing constructs
 * the app object, points the local server's database at that user's database and its file path at
 * the data folder, then asks
 * the user controller for the users and binds them to the collection view, whose template shows
 * each user's Address1. Any failure is only written to debug output, and the list stays as it was.
 */
using Melvano.TabletV3;
using Melvano.TabletV3.EmbeddedWS;
using Melvano.TabletV3.EmbeddedWS.Controllers;
using Melvano.TabletV3.Models;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Security.Cryptography.X509Certificates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Melvano.TabletV3.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DataSample : ContentPage
    {
        public DataSample()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            var app = new MelvanoApp(4034, "COMP12345");
            AppLocalServer.BoundDatabasePath = MelvanoApp.Instance.UserDatabasePath;
            AppLocalServer.BoundFilePath = MelvanoApp.Instance.AppDataFilePath;

            try
            {
                SystemUserController userService = new SystemUserController();
                var users = await userService.GetUsers();
                System.Diagnostics.Debug.Print($"Results: {users.Count}");
                // Selection is cleared before the new list replaces the old one.
                blobCollectionView.SelectedItem = null;
                blobCollectionView.ItemsSource = users;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.Print(ex.Message + " " + ex.StackTrace);
            }
        }
    }
}
