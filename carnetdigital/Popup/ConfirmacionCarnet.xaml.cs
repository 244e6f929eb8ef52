/*
 * Shows a popup with the role and career name of the carnet currently selected in the carousel.
 * The constructor reads both values from static arrays, indexed by MisPasesPage.posicionCarousel,
 * and assigns them through properties that raise change notifications. The content fades in after
 * the appearing animation and fades out before dismissal. Close and a tap on the frame both pop
 * the popup.
 */
using carnetdigital.Models;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Animations;
using System;
using carnetdigital.Views;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace carnetdigital.Popup
{
    public partial class ConfirmacionCarnet : PopupPage
    {
        string rol; 
        public string rolProfesion
        {
            get => rol;
            set
            {
                // Ordinal comparison means a change in case alone still counts as new and raises a
                // notification.
                if (!string.Equals(rol, value, StringComparison.Ordinal))
                {
                    rol = value;
                    OnPropertyChanged(nameof(rolProfesion)); // <- updates your bound Label
                }
            }
        }

        string profesion;
        public string ProfesionText
        {
            get => profesion;
            set
            {
                if (!string.Equals(profesion, value, StringComparison.Ordinal))
                {
                    profesion = value;
                    OnPropertyChanged(nameof(ProfesionText)); // <- updates your bound Label
                }
            }
        }

        public ConfirmacionCarnet()
        {
            InitializeComponent();

            // The carousel position must be a valid index in both NombresRol and NombresCarreras,
            // or the constructor throws.
            string roled = CarouselCarnets.NombresRol[MisPasesPage.posicionCarousel];
            string carrerName = CarouselCarnets.NombresCarreras[MisPasesPage.posicionCarousel];

            ProfesionText = ToProper(carrerName);
            rolProfesion = roled;
        }

        public static string ToProper(string str)
        {
            string proper = "";
            // For example, "INGENIERIA  CIVIL" splits into "INGENIERIA", "" and "CIVIL" and
            // becomes "Ingenieria Civil". A null argument throws.
            string[] arr = str.Split(' ');
            for (int i = 0; i < arr.Length; i++)
            {
                string word = arr[i];
                for (int j = 0; j < word.Length; j++)
                {
                    if (j == 0)
                    {
                        proper += char.ToUpper(word[j]);
                    }
                    else
                    {
                        proper += char.ToLower(word[j]);
                    }
                    // A space is added only after the last character of a word that is not the
                    // final one. Empty words add nothing, so runs of spaces collapse to one.
                    if (i != arr.Length - 1 && j == word.Length - 1)
                    {
                        proper += " ";
                    }
                }

            }
            return proper;
        }

        private void ClosePage()
        {
            // The pop is not awaited, so ClosePage returns before the popup is fully removed.
            PopupNavigation.Instance.PopAsync();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1);
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(0);
        }

        #region Public Methods
        /// <summary>
        /// CLose the page
        /// </summary>
        public void Close()
        {
            ClosePage();
        }
        #endregion

        //Close on tap out
        private void Frame_Tapped(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }
    }
}
