using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarCelularPage : PopupPage
    {
        public EditarCelularPage()
        {
            InitializeComponent();

            // This replaces the bottom slide declared in the XAML, so the page enters from the
            // left and leaves to the right.
            this.Animation = new MoveAnimation
            {
                PositionIn = MoveAnimationOptions.Left,
                PositionOut = MoveAnimationOptions.Right,
                DurationIn = 400,
                DurationOut = 300
            };

            // Inicializar las entradas

            entry1.TextChanged += OnTextChanged;
            // Completed moves focus one box forward, so the six digits can be typed in order.
            entry1.Completed += FocusNextEntry;

            entry2.TextChanged += OnTextChanged;
            entry2.Completed += FocusNextEntry;

            entry3.TextChanged += OnTextChanged;
            entry3.Completed += FocusNextEntry;

            entry4.TextChanged += OnTextChanged;
            entry4.Completed += FocusNextEntry;

            entry5.TextChanged += OnTextChanged;
            entry5.Completed += FocusNextEntry;

            entry6.TextChanged += OnTextChanged;
            entry6.Completed += FocusNextEntry;

        }

        private void btnCancelar_Clicked(object sender, EventArgs e)
        {
            // Cerrar la página del popup
            Navigation.PopAllPopupAsync();
        }

        private async void btnSiguiente_Clicked(object sender, EventArgs e)
        {

            // Mostrar el nuevo layout de gridPaso2 (el contenido del nuevo step)
            gridPaso1.IsVisible = false;
            // Step two shares grid row 3 with step one, so only one of the two grids may be
            // visible at a time.
            gridPaso2.IsVisible = true;
            paso11.Color = Color.LightGray;
            paso22.Color = Color.FromHex("#019F3E");
            // Cambiar el título del encabezado
            tituloPaso.Text = "Editar número de celular";
            // Focus goes to the first digit box so typing can start as soon as step two appears.
            FocusEntry(entry1);
        }

        private void btnNuevoCodigo_Clicked(object sender, EventArgs e)
        {
        }

        private async void btnConfirmar_Clicked(object sender, EventArgs e)
        {

        }

        private void FocusNextEntry(object sender, EventArgs e)
        {
            if (sender is Entry currentEntry)
            {
                // Obtener todas las entradas en orden
                var entries = new List<Entry> { entry1, entry2, entry3, entry4, entry5, entry6 };
                // IndexOf gives -1 for any Entry outside the six digit boxes, and the range check
                // below then does nothing.
                int currentIndex = entries.IndexOf(currentEntry);

                // Verificar si no es la última entrada
                if (currentIndex >= 0 && currentIndex < entries.Count - 1)
                {
                    // Avanzar el foco a la siguiente entrada
                    var nextEntry = entries[currentIndex + 1];
                    FocusEntry(nextEntry);
                }
            }
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender is InputView entry)
            {
                // Validar que el texto ingresado sea un único dígito
                if (entry.Text.Length > 1)
                {
                    // Assigning Text raises TextChanged again. The second pass sees the shorter
                    // text and stops, because every write here only shortens the string.
                    entry.Text = entry.Text.Substring(0, 1);
                }

                // Filtrar caracteres no numéricos
                var regex = new Regex(@"[^0-9]+");
                // Example: "7a" is cut to "7" above, and the regex leaves it unchanged. An input
                // of "a" becomes "", which leaves the box empty.
                if (regex.IsMatch(entry.Text))
                {
                    entry.Text = regex.Replace(entry.Text, "");
                }

                // Cambiar el color de fondo de los frames si la entrada está llena o vacía
                SetFrameColors();
            }
        }

        /// <summary>
        /// The colours are read from Application.Current.Resources, not from this page's resources.
        /// The "ColorDos" key must exist there, or the indexer throws.
        /// </summary>
        private void SetFrameColors()
        {
            // Establece el color de fondo de los frames dependiendo si hay texto en las entradas o no
            frameentry1.BackgroundColor = string.IsNullOrWhiteSpace(entry1.Text) ? Color.White : (Color)Application.Current.Resources["ColorDos"];
            frameentry2.BackgroundColor = string.IsNullOrWhiteSpace(entry2.Text) ? Color.White : (Color)Application.Current.Resources["ColorDos"];
            frameentry3.BackgroundColor = string.IsNullOrWhiteSpace(entry3.Text) ? Color.White : (Color)Application.Current.Resources["ColorDos"];
            frameentry4.BackgroundColor = string.IsNullOrWhiteSpace(entry4.Text) ? Color.White : (Color)Application.Current.Resources["ColorDos"];
            frameentry5.BackgroundColor = string.IsNullOrWhiteSpace(entry5.Text) ? Color.White : (Color)Application.Current.Resources["ColorDos"];
            frameentry6.BackgroundColor = string.IsNullOrWhiteSpace(entry6.Text) ? Color.White : (Color)Application.Current.Resources["ColorDos"];
        }

        /// <summary>
        /// This focuses the first empty box from left to right. When all six are filled, focus
        /// stays on the sixth.
        /// </summary>
        private void FocusNextEntry()
        {
            if (string.IsNullOrWhiteSpace(entry1.Text))
                entry1.Focus();
            else if (string.IsNullOrWhiteSpace(entry2.Text))
                entry2.Focus();
            else if (string.IsNullOrWhiteSpace(entry3.Text))
                entry3.Focus();
            else if (string.IsNullOrWhiteSpace(entry4.Text))
                entry4.Focus();
            else if (string.IsNullOrWhiteSpace(entry5.Text))
                entry5.Focus();
            else if (string.IsNullOrWhiteSpace(entry6.Text))
                entry6.Focus();
            else
                entry6.Focus();
        }

        private void FocusEntry(Entry entry)
        {
            entry.Focus();
        }

        /// <summary>
        /// Every border is recoloured, not just the sender's, so all six boxes are highlighted
        /// together.
        /// </summary>
        private void FocusEventUsername(object sender, EventArgs e)
        {
            frameentry1.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry2.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry3.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry4.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry5.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry6.BorderColor = (Color)Application.Current.Resources["ColorLink"];
        }

        private void UnfocusEventUsername(object sender, EventArgs e)
        {
            frameentry1.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry2.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry3.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry4.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry5.BorderColor = (Color)Application.Current.Resources["ColorLink"];
            frameentry6.BorderColor = (Color)Application.Current.Resources["ColorLink"];
        }

        /// <summary>
        /// This resets the border colours of the digit boxes and shows the phone field again with
        /// an empty number.
        /// </summary>
        private void OnEditPaisTapped(object sender, EventArgs e)
        {
            frameentry1.BorderColor = (Color)Application.Current.Resources["ColorDos"];
            frameentry2.BorderColor = (Color)Application.Current.Resources["ColorDos"];
            frameentry3.BorderColor = (Color)Application.Current.Resources["ColorDos"];
            frameentry4.BorderColor = (Color)Application.Current.Resources["ColorDos"];
            frameentry5.BorderColor = (Color)Application.Current.Resources["ColorDos"];
            frameentry6.BorderColor = (Color)Application.Current.Resources["ColorDos"];

            selectedflag = "0";
            stackCelular.IsVisible = true;
            pais.TextColor = Color.FromHex("#313131");
            pais.Opacity = 0.5;
            txtcelular.IsVisible = true;
            txtcelular.Text = "";
            paso1.Color = Color.LightGray;
            paso11.Color = Color.FromHex("#019F3E");

            FocusEntry(entry1);
        }

        private void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // Translate and ensure we don't pan beyond the wrapped user interface element bounds.
                    Content.TranslationY = Math.Max(Math.Min(0, height + e.TotalY), -Math.Abs(Content.Height - App.ScreenHeight));
                    break;

                case GestureStatus.Completed:
                    // Store the translation applied during the pan
                    height = Content.TranslationY;
                    this.CheckYPosition();
                    break;
            }
        }
    }
}
