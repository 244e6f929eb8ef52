/*
 * Runs a bottom-sheet popup where the user builds a street address from pickers and text entries,
 * then saves it. The constructor finds the picker controls and fills them from catalogue lists.
 * Each selection or keystroke writes one static address slot and rebuilds the preview text.
 * Siguiente validates the required fields, sends the preview text and the slot values to
 * InformacionPersonal, updates the profile page and closes the popup. Cancel resets every slot
 * first, and dragging the sheet down far enough dismisses it.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using carnetdigital.Controls;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarDireccionPage : PopupPage
    {

        private bool isBackdropTapEnabled = true;
        /// <summary>
        /// Milliseconds for each TranslateTo animation of the bottom toolbar.
        /// </summary>
        uint duration = 100;

        /// <summary>
        /// Address state is static, so it is shared by every instance and survives closing the
        /// popup unless limpiar runs, which only Cancel triggers. comp5 "#" and comp9 "-" start
        /// filled as fixed separators in the address text.
        /// </summary>
        public static string idDepartamento = "", idCiudad = "", idEstrato = "", comp1 = "", idcomp1 = "",
                             comp2 = "", idcomp2 = "", comp3 = "", idcomp3 = "", comp4 = "", idcomp4 = "",
                             comp5 = "#", idcomp5 = "", comp6 = "", idcomp6 = "", comp7 = "", idcomp7 = "",
                             comp8 = "", idcomp8 = "", comp9 = "-", idcomp9 = "", comp10 = "", idcomp10 = "",
                             comp11 = "", idcomp11 = "", comp12 = "", idcomp12 = "";

        INavigation navigation = Application.Current.MainPage.Navigation;

        /// <summary>
        /// Catalogues kept so selection handlers can map a picker's display name back to its record
        /// by name.
        /// </summary>
        private static List<Departamento> ListDepartamentos;
        private static List<Ciudad> ListCiudades;
        private static List<SectoresGeograficos> ListSectoresGeograficos;
        private static List<NomenclaturaVial> ListNomenclaturaVial;

        /// <summary>
        /// Static picker references let the static llenarddls reach controls of the instance built
        /// last.
        /// </summary>
        public static BorderlessPicker ddlDepartamentos;
        public static BorderlessPicker ddlCiudades;

        public static BorderlessPicker MyPicker;
        public static BorderlessPicker MyPicker3;
        public static BorderlessPicker MyPicker4;
        public static BorderlessPicker MyPicker7;
        public static BorderlessPicker MyPicker8;
        public static BorderlessPicker MyPicker11;

        public EditarDireccionPage()
        {
            InitializeComponent();

            // These lookups must finish before llenarddls, which writes ItemsSource through the
            // static fields.
            ddlDepartamentos = (BorderlessPicker)this.FindByName("Departamento");
            ddlCiudades = (BorderlessPicker)this.FindByName("Ciudad");
            MyPicker = (BorderlessPicker)this.FindByName("Componente1");
            MyPicker3 = (BorderlessPicker)this.FindByName("Componente3");
            MyPicker4 = (BorderlessPicker)this.FindByName("Componente4");
            MyPicker7 = (BorderlessPicker)this.FindByName("Componente7");
            MyPicker8 = (BorderlessPicker)this.FindByName("Componente8");
            MyPicker11 = (BorderlessPicker)this.FindByName("Componente11");

            llenarddls();
        }

        /// <summary>
        /// Last vertical drag offset seen while Running; Completed decides from this value instead
        /// of its own event data.
        /// </summary>
        double lastPanY = 0;
        public async void PanGestureRecognizer_PanUpdated(object sender, PanUpdatedEventArgs e)
        {
            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    {
                        this.isBackdropTapEnabled = false;
                        this.lastPanY = e.TotalY;
                        // Only downward drags move the sheet, so it never rises above its resting
                        // place.
                        if (e.TotalY > 0)
                        {
                            await this.BottomToolbar.TranslateTo(0, e.TotalY, duration);
                        }
                    }
                    break;
                case GestureStatus.Completed:
                    // A drag past 75 units slides the sheet 260 units down and pops the top popup;
                    // a shorter drag calls TranslateTo with the Completed event's TotalY.
                    if (this.lastPanY > 75)
                    {
                        await this.BottomToolbar.TranslateTo(0, 260, duration, Easing.SinIn);
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync();
                        }
                    }
                    else
                    {
                        await this.BottomToolbar.TranslateTo(0, e.TotalY, duration, Easing.SinIn);
                    }
                    break;
            }
        }

        public async void btnCancelar_Clicked(object sender, EventArgs e)
        {
            // Clearing first keeps the static slots from carrying this input into the next time
            // the popup opens.
            limpiar();
            await PopupNavigation.Instance.PopAsync();
        }

        void cerrar()
        {
             PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// Restores every static slot to its starting value, the two separators included, so the
        /// fields match a fresh class.
        /// </summary>
        void limpiar()
        {
            comp1 = "";
            idcomp1 = "";
            comp2 = "";
            idcomp2 = "";
            comp3 = "";
            idcomp3 = "";
            comp4 = "";
            idcomp4 = "";
            comp5 = "#";
            idcomp5 = "";
            comp6 = "";
            idcomp6 = "";
            comp7 = "";
            idcomp7 = "";
            comp8 = "";
            idcomp8 = "";
            comp9 = "-";
            idcomp9 = "";
            comp10 = "";
            idcomp10 = "";
            comp11 = "";
            idcomp11 = "";
            comp12 = "";
            idcomp12 = "";
            idDepartamento = "";
            idCiudad = "";
            idEstrato = "";
        }

        /// <summary>
        /// Joins all twelve slots with single spaces and does not trim. With CL, 10, 5 and 20 in
        /// slots 1, 2, 6 and 10 and the rest at default the result is "CL 10   # 5   - 20  ",
        /// because each empty slot still adds a space.
        /// </summary>
        void actualizarCampos()
        {
            string cadena = comp1 + " " + comp2 + " " + comp3 + " " + comp4 + " " + comp5 + " " + comp6 
                + " " + comp7 + " " + comp8 + " " + comp9 + " " + comp10 + " " + comp11 + " " + comp12;
            txtDireccion.Text = cadena;
        }

        void btnSiguiente_Clicked(object sender, EventArgs e)
        {
            string idperfil = Models.CarouselCarnets.usuarionombre;
            // Profile id is the text before the first '@'; without an '@', IndexOf gives -1 and
            // Substring throws outside the try below.
            String perfilid = idperfil.Substring(0, idperfil.IndexOf('@'));
            // Flag set by every failing check, so all missing fields get a red border in one pass
            // rather than stopping at the first.
            int validar = 0;

            // The saved address is the preview text built by actualizarCampos, not a fresh join of
            // the slots.
            string direccion = txtDireccion.Text;

            string departamento = idDepartamento;
            string ciudad = idCiudad;
            string estrato = idEstrato;


            string personaid = Models.Login.Personaid;

            try
            {
                // Department, city and stratum are judged by the stored ids, set in the selection
                // handlers, not by the pickers' displayed items.
                if (string.IsNullOrEmpty(departamento) || string.IsNullOrEmpty(ciudad) || string.IsNullOrEmpty(estrato))
                {

                    if (string.IsNullOrEmpty(departamento))
                    {
                        dpt.BorderColor = Color.FromHex("#E73F3F");
                        dpt.BorderThickness = 2;
                        validar = 1;
                    }

                    if (string.IsNullOrEmpty(ciudad))
                    {
                        ciu.BorderColor = Color.FromHex("#E73F3F");
                        ciu.BorderThickness = 2;
                        validar = 1;

                    }

                    if (string.IsNullOrEmpty(estrato))
                    {
                      est.BorderColor = Color.FromHex("#E73F3F");
                        est.BorderThickness = 2;
                        validar = 1;
                    }
                }

                // Components 1 and 11 are pickers, so they count as filled once an item is chosen;
                // 2, 6, 10 and 12 are entries judged by empty or null text.
                if (Componente1.SelectedItem == null)
                {
                    compo1.BorderColor = Color.FromHex("#E73F3F");
                    compo1.BorderThickness = 2;
                    validar = 1;
                }

                if (string.IsNullOrEmpty(Componente2.Text))
                {
                    compo2.BorderColor = Color.FromHex("#E73F3F");
                    compo2.BorderThickness = 2;
                    validar = 1;
                }

                if (string.IsNullOrEmpty(Componente6.Text))
                {
                    compo6.BorderColor = Color.FromHex("#E73F3F");
                    compo6.BorderThickness = 2;
                    validar = 1;
                }

                if (string.IsNullOrEmpty(Componente10.Text))
                {
                    compo10.BorderColor = Color.FromHex("#E73F3F");
                    compo10.BorderThickness = 2;
                    validar = 1;
                }

                if (Componente11.SelectedItem == null)
                {
                    compo11.BorderColor = Color.FromHex("#E73F3F");
                    compo11.BorderThickness = 2;
                    validar = 1;
                }

                if (string.IsNullOrEmpty(Componente12.Text))
                {
                    compo12.BorderColor = Color.FromHex("#E73F3F");
                    compo12.BorderThickness = 2;
                    validar = 1;
                }
            }
            catch (Exception ex)
            {
                Utilidades.SystemMessagge(2, "Ocurrió un error: " + ex.Message);
            }

            // Any failed check blocks saving; when no check failed, the save runs even if the
            // catch above fired.
            if (validar == 1)
            {
                Utilidades.SystemMessagge(2, "Rellene todos los campos obligatorios denotados con un asterisco rojo.");
            }
            else
            {
                try
                {

                    // Calls run in order and the popup closes only after all three succeed; a
                    // throw in a later call leaves earlier ones done and the popup open.
                    InformacionPersonal.CrearActualizarDireccion(ciudad, estrato, personaid, direccion, perfilid, "1");
                    // Arguments go as comp8, comp11, comp12, comp9, comp10; keep this order
                    // matched to the callee's parameters when changing either side.
                    InformacionPersonal.CrearComponentesDireccion(personaid, comp1, comp2, comp3, comp4, comp5, comp6, comp7,
                                                comp8, comp11, comp12, comp9, comp10 , perfilid , "1");
                    Models.InfoEditarPerfil.PerfilPage.actualizarDireccion(direccion);
                    cerrar();
                    Utilidades.SystemMessagge(1, "Dirección actualizada", "Su dirección de residencia ha sido actualizada correctamente.");
                }
                catch (Exception ex)
                {
                    Utilidades.SystemMessagge(2, "Ha ocurrido un error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Loads three catalogues and turns each into a list of display names. Four sector pickers
        /// share one name list and both road-type pickers share another, so all of them show the
        /// same entries.
        /// </summary>
        public static void llenarddls()
        {
            ListDepartamentos = InformacionPersonal.ObtenerDepartamentos();
            ListSectoresGeograficos = InformacionPersonal.ObtenerSectoresGeograficos();
            ListNomenclaturaVial = InformacionPersonal.ObtenerNomenclaturaVial();

            List<string> ItemsSectores = new List<string>();
            List<string> ItemsNomebclaturas = new List<string>();
            List<string> ItemsDpts = new List<string>();

            foreach(Departamento depto in ListDepartamentos)
            {
                ItemsDpts.Add(depto.Departamentonombre);
            }

            foreach (SectoresGeograficos sector in ListSectoresGeograficos)
            {
                ItemsSectores.Add(sector.Nombre_Sector);
            }
            foreach(NomenclaturaVial nomenclatura in ListNomenclaturaVial)
            {
                ItemsNomebclaturas.Add(nomenclatura.DescripcionNomenclatura);
            }

            ddlDepartamentos.ItemsSource = ItemsDpts;
            MyPicker.ItemsSource = ItemsNomebclaturas;
            MyPicker3.ItemsSource = ItemsSectores;
            MyPicker4.ItemsSource = ItemsSectores;
            MyPicker7.ItemsSource = ItemsSectores;
            MyPicker8.ItemsSource = ItemsSectores;
            MyPicker11.ItemsSource = ItemsNomebclaturas;
        }

        /// <summary>
        /// Maps the chosen description back to its record; duplicate descriptions resolve to the
        /// first match, and a missing match or no selection throws on member access.
        /// </summary>
        void Componente1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nombre = Componente1.SelectedItem.ToString();
            NomenclaturaVial nomenclatura = ListNomenclaturaVial.Find(n => n.DescripcionNomenclatura == nombre);
            // The abbreviation, not the description, goes into the address text.
            comp1 = nomenclatura.AbreviaturaNomenclatura;
            idcomp1 = nomenclatura.IdNomenclatura;
            actualizarCampos();
        }

        /// <summary>
        /// Components 3, 4, 7 and 8 follow one pattern: find the sector by name, store its
        /// abbreviation and id, refresh the preview.
        /// </summary>
        void Componente3_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nombre = Componente3.SelectedItem.ToString();
            SectoresGeograficos sector = ListSectoresGeograficos.Find(n => n.Nombre_Sector == nombre);
            comp3 = sector.AbreviaturaSector;
            idcomp3 = sector.IdSector;
            actualizarCampos();
        }

        void Componente4_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nombre = Componente4.SelectedItem.ToString();
            SectoresGeograficos sector = ListSectoresGeograficos.Find(n => n.Nombre_Sector == nombre);
            comp4 = sector.AbreviaturaSector;
            idcomp4 = sector.IdSector;
            actualizarCampos();
        }

        void Componente7_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nombre = Componente7.SelectedItem.ToString();
            SectoresGeograficos sector = ListSectoresGeograficos.Find(n => n.Nombre_Sector == nombre);
            comp7 = sector.AbreviaturaSector;
            idcomp7 = sector.IdSector;
            actualizarCampos();
        }

        void Componente8_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nombre = Componente8.SelectedItem.ToString();
            SectoresGeograficos sector = ListSectoresGeograficos.Find(n => n.Nombre_Sector == nombre);
            comp8 = sector.AbreviaturaSector;
            idcomp8 = sector.IdSector;
            actualizarCampos();
        }

        void Componente11_SelectedIndexChanged(object sender, EventArgs e)
        {
            string nombre = Componente11.SelectedItem.ToString();
            NomenclaturaVial nomenclatura = ListNomenclaturaVial.Find(n => n.DescripcionNomenclatura == nombre);
            comp11 = nomenclatura.AbreviaturaNomenclatura;
            idcomp11 = nomenclatura.IdNomenclatura;
            actualizarCampos();
        }

        /// <summary>
        /// Choosing a department stores its id and reloads the city picker with that department's
        /// cities.
        /// </summary>
        void Departamento_SelectedIndexChanged(object sender, EventArgs e)
        {

            String nombre = Departamento.SelectedItem.ToString();
            Departamento depto = ListDepartamentos.Find(d => d.Departamentonombre == nombre);
            String iddepto = depto.Departamentoid;
            idDepartamento = iddepto;

            ListCiudades = InformacionPersonal.ObtenerCiudadesDepartamentos(iddepto);

            List<string> ItemsNames = new List<string>();
            foreach (Ciudad ciu in ListCiudades)
            {
                ItemsNames.Add(ciu.Ciudadnombre);
            }
            // Replacing the city list clears the city selection, which runs
            // Ciudad_SelectedIndexChanged.
            ddlCiudades.ItemsSource = ItemsNames;
        }

        void Estrato_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The chosen stratum text is stored directly as its id; no lookup list is involved.
            idEstrato = Estrato.SelectedItem.ToString();
        }

        void Ciudad_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A department change clears the selection, and the city id with it.
            String ciudad = Ciudad.SelectedItem?.ToString();
            Ciudad ciu = ListCiudades.Find(c => c.Ciudadnombre == ciudad);
            // A null city resolves to a null id, which the save check treats as missing.
            String idciudad = ciu?.Ciudadid;
            idCiudad = idciudad;
        }

        /// <summary>
        /// Highlights the focused control's PancakeView container with a gold border of 2; a
        /// control whose parent is not a PancakeView gets a null container and the property set
        /// throws.
        /// </summary>
        void Evento_Focused(object sender, FocusEventArgs e)
        {
            if (sender is BorderlessPicker)
            {
                var pancakeview = ((sender as BorderlessPicker).Parent as PancakeView);
                pancakeview.BorderColor = Color.FromHex("#EDB804");
                pancakeview.BorderThickness = 2;
                return;
            }

            if (sender is RoundedEntry)
            {
                var pancakeview = (((RoundedEntry)sender).Parent as PancakeView);
                pancakeview.BorderColor = Color.FromHex("#EDB804");
                pancakeview.BorderThickness = 2;
            }
        }

        /// <summary>
        /// Returns the container border to grey and thickness 1, replacing any red mark set by
        /// validation on that container.
        /// </summary>
        void Evento_Unfocused(object sender, FocusEventArgs e)
        {
            if (sender is BorderlessPicker)
            {
                var pancakeview = ((sender as BorderlessPicker).Parent as PancakeView);
                pancakeview.BorderColor = Color.FromHex("#DBDBDB");
                pancakeview.BorderThickness = 1;
                return;
            }

            if (sender is RoundedEntry)
            {
                var pancakeview = (((RoundedEntry)sender).Parent as PancakeView);
                pancakeview.BorderColor = Color.FromHex("#DBDBDB");
                pancakeview.BorderThickness = 1;
            }
        }


        /// <summary>
        /// Entry slots take the raw text as typed; the preview updates on every keystroke.
        /// </summary>
        void Componente2_TextChanged(object sender, TextChangedEventArgs e)
        {
            comp2 = Componente2.Text;
            actualizarCampos();
        }

        void Componente6_TextChanged(object sender, TextChangedEventArgs e)
        {
            comp6 = Componente6.Text;
            actualizarCampos();
        }

        void Componente10_TextChanged(object sender, TextChangedEventArgs e)
        {
            comp10 = Componente10.Text;
            actualizarCampos();
        }

        void Componente12_TextChanged(object sender, TextChangedEventArgs e)
        {
            comp12 = Componente12.Text;
            actualizarCampos();
        }
    }
}
