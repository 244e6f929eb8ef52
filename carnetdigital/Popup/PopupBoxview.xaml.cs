/*
 * A slide-up drawer menu shown as a popup page, with a backdrop and a bottom toolbar. The
 * constructor runs the same toggle as the toolbar item: it slides the drawer in when the backdrop
 * is fully transparent, and otherwise slides it out and pops the popup. A downward drag moves the
 * toolbar with the finger, and on release it snaps back open or closes, depending on how far it
 * was dragged. Each menu button first pops the popup. Then it either logs out to a new login page
 * or pushes a modal page onto the navigation captured when the popup was built.
 */
using Lottie.Forms;
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using carnetdigital.Models;
using carnetdigital.Views;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PopupBoxview : PopupPage
    {
        private bool isBackdropTapEnabled = true;
        private uint duration = 100;
        /// <summary>
        /// Vertical offset of the toolbar when open: 20 on Android, 60 on other platforms.
        /// </summary>
        private double openY = Device.RuntimePlatform.Equals("Android") ? 20 : 60;
        /// <summary>
        /// Taken from the main page when the popup is constructed; the menu buttons push their
        /// modal pages here.
        /// </summary>
        private INavigation navigation = Application.Current.MainPage.Navigation;
        /// <summary>
        /// Latest cumulative drag distance, read when the gesture completes.
        /// </summary>
        private double lastPanY;

        public PopupBoxview()
        {
            InitializeComponent();
            // The handler is async void, so the constructor does not wait for the animation.
            ToolbarItem_Clicked(this, EventArgs.Empty);
        }

        void ClosePage()
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }
        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1, 250);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(0, 250);
        }

        public void Close()
        {
            this.ClosePage();
        }
        public async void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // A backdrop opacity of exactly 0 counts as closed; any other value counts as open.
            if (Backdrop.Opacity == 0)
            {
                await OpenDrawer();
            }
            else
            {
                await CloseDrawer();
            }
        }

        public async void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            if (isBackdropTapEnabled)
            {
                await CloseDrawer();
            }

        }

        public async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (e.StatusType == GestureStatus.Running)
            {
                // From the first running drag onward, backdrop taps no longer close the drawer.
                isBackdropTapEnabled = false;
                lastPanY = e.TotalY;
                // Only downward drags move the toolbar; for example, a drag of 50 on Android sets
                // TranslationY to 70.
                if (e.TotalY > 0)
                {
                    BottomToolbar.TranslationY = openY + e.TotalY;
                }
            }
            else if (e.StatusType == GestureStatus.Completed)
            {

                // A release at 80 snaps back to openY; a release at 150 closes the drawer. Upward
                // drags give negative values and also reopen it.
                if (lastPanY < 110)
                {
                    await OpenDrawer();
                }
                else
                {
                    await CloseDrawer();
                }
            }
        }

        private async Task OpenDrawer()
        {
            await Task.WhenAll(
                Backdrop.FadeTo(1, duration),
                BottomToolbar.TranslateTo(0, openY, 200, Easing.SinIn)
            );
        }

        private async Task CloseDrawer()
        {
            // Both animations run in parallel, and the popup is popped only after both finish,
            // with the toolbar moved down to 260.
            await Task.WhenAll(
                Backdrop.FadeTo(0, duration),
                BottomToolbar.TranslateTo(0, 260, duration, Easing.SinIn)
            );

            ClosePage();
        }

        private void Frame_Tapped(object sender, EventArgs e)
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }

        public async void btnSalir_Clicked(object sender, EventArgs e)
        {
            // Logout pops the popup, clears the database and the person data, then replaces the
            // root page with the login page.
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            App.Database.ClearDataBase();
            Persona per = new Persona();
            per.LimpiarDatosPersona();
            Application.Current.MainPage = new LoginPage();
        }

        public async void btnAcercade_Click(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            // The popup is popped before the push, so the modal page opens above the main page
            // instead of under the popup.
            await navigation.PushModalAsync(new AcercaDe());
        }

        public async void btnSoporte_Click(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            await navigation.PushModalAsync(new SoporteYAyuda());
        }
        public async void btnPoliticas_Click(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            await navigation.PushModalAsync(new PoliticasPage());
        }

        public async void btnTerminos_Click(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            await navigation.PushModalAsync(new TerminosYCondiciones());
        }
    }
}
