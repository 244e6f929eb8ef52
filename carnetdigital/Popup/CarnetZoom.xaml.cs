/*
 * A popup page that shows a person's identification card enlarged, with text, colours, fonts and
 * visibility settings copied from static members of InicioPage when the page is built. The
 * constructor first inflates the XAML layout, then sizes the frame named CarnetPrincipal from the
 * screen height, then assigns each copied value through a property whose setter raises a change
 * notification. Fade animations run when the popup appears and before it disappears. Close,
 * ClosePage and the tap handler all pop the topmost popup through the Rg.Plugins.Popup navigation
 * service. A static helper, ToProper, rewrites a string in title case.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Services;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using carnetdigital.Views;

using carnetdigital.Models;
using Xamarin.Essentials;

using static carnetdigital.Views.InicioPage;

namespace carnetdigital.Popup
{
    public partial class CarnetZoom : PopupPage
	{
        /// <summary>
        /// Backing fields for the properties below, one field per property. All start as null and
        /// hold only what the constructor copies in; nothing else in this class writes them
        /// directly.
        /// </summary>
        private string _numeroIdentificacion;
        private string _tipoIdentificacion;
        private string _nombre;
        private string _iniciales;
        private string _correo;
        private string _profesionPrograma;
        private string _facultadDepartamento;
        private string _estadoEstudiante;
        private string _fotoUrl;
        private string _profesionalEn;
        private string _fuenteTamano;
        private string _fuenteRol;
        private string _rol;
        private string _imagenLogo;
        private string _colorRol;
        private string _visibleTexto;
        private string _visibleImagen;
        private string _colorSuperior;
        private string _colorImagen;
        private string _colorInferior;
        private string _colorLateral;
        private string _colorProfesion;
        private string _colorFacultad;
        private string _colorEstado;
        private string _colorTexto;
        private string _colorNombre;
        private string _colorNumeroIdentificacion;
        private string _visible;


        #region Variables
        /// <summary>
        /// Each property in this region follows one pattern: an ordinal comparison skips both the
        /// store and the notification when the value has not changed. For example, assigning "ABC"
        /// twice raises one PropertyChanged, while "ABC" then "abc" raises two because ordinal
        /// comparison is case-sensitive. Two nulls compare equal, so assigning null to a still-null
        /// field raises nothing.
        /// </summary>
        public string numeroIdentificacion
        {
            get { return this._numeroIdentificacion; }
            set
            {
                // Ordinal comparison matches the exact characters with no culture or case folding,
                // so any difference in case or accents counts as a change.
                if (string.Equals(this._numeroIdentificacion, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._numeroIdentificacion = value;
                // Notifies any binding that watches this property name. The string must match the
                // property name exactly, or bound views will not refresh.
                this.OnPropertyChanged("numeroIdentificacion");
            }
        }
        public string tipoIdentificacion
        {
            get { return this._tipoIdentificacion; }
            set
            {
                if (string.Equals(this._tipoIdentificacion, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._tipoIdentificacion = value;
                this.OnPropertyChanged("tipoIdentificacion");
            }
        }
        public string Nombre
        {
            get { return this._nombre; }
            set
            {
                if (string.Equals(this._nombre, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._nombre = value;
                this.OnPropertyChanged("Nombre");
            }
        }
        public string Iniciales
        {
            get { return this._iniciales; }
            set
            {
                if (string.Equals(this._iniciales, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._iniciales = value;
                this.OnPropertyChanged("Iniciales");
            }
        }
        public string Correo
        {
            get { return this._correo; }
            set
            {
                if (string.Equals(this._correo, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._correo = value;
                this.OnPropertyChanged("Correo");
            }
        }
        public string ProfesionPrograma
        {
            get { return this._profesionPrograma; }
            set
            {
                if (string.Equals(this._profesionPrograma, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._profesionPrograma = value;
                this.OnPropertyChanged("ProfesionPrograma");
            }
        }
        public string FacultadDepartamento
        {
            get { return this._facultadDepartamento; }
            set
            {
                if (string.Equals(this._facultadDepartamento, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._facultadDepartamento = value;
                this.OnPropertyChanged("FacultadDepartamento");
            }
        }
        public string EstadoEstudiante
        {
            get { return this._estadoEstudiante; }
            set
            {
                if (string.Equals(this._estadoEstudiante, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._estadoEstudiante = value;
                this.OnPropertyChanged("EstadoEstudiante");
            }
        }
        public string FotoUrl
        {
            get { return this._fotoUrl; }
            set
            {
                if (string.Equals(this._fotoUrl, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._fotoUrl = value;
                this.OnPropertyChanged("FotoUrl");
            }
        }
        public string ProfesionalEn
        {
            get { return this._profesionalEn; }
            set
            {
                if (string.Equals(this._profesionalEn, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._profesionalEn = value;
                this.OnPropertyChanged("ProfesionalEn");
            }
        }
        /// <summary>
        /// Font size is kept as a string like the other values here. Nothing in this class parses
        /// it or checks its range.
        /// </summary>
        public string fuenteTamano
        {
            get { return this._fuenteTamano; }
            set
            {
                if (string.Equals(this._fuenteTamano, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._fuenteTamano = value;
                this.OnPropertyChanged("fuenteTamano");
            }
        }
        public string fuenteRol
        {
            get { return this._fuenteRol; }
            set
            {
                if (string.Equals(this._fuenteRol, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._fuenteRol = value;
                this.OnPropertyChanged("fuenteRol");
            }
        }
        public string rol
        {
            get { return this._rol; }
            set
            {
                if (string.Equals(this._rol, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._rol = value;
                this.OnPropertyChanged("rol");
            }
        }
        public string imagenLogo
        {
            get { return this._imagenLogo; }
            set
            {
                if (string.Equals(this._imagenLogo, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._imagenLogo = value;
                this.OnPropertyChanged("imagenLogo");
            }
        }
        /// <summary>
        /// The colour properties and the visibility properties below are plain strings. This class
        /// does not check their format; whatever reads them has to accept the text it is given.
        /// </summary>
        public string colorRol
        {
            get { return this._colorRol; }
            set
            {
                if (string.Equals(this._colorRol, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorRol = value;
                this.OnPropertyChanged("colorRol");
            }
        }
        public string visibleTexto
        {
            get { return this._visibleTexto; }
            set
            {
                if (string.Equals(this._visibleTexto, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._visibleTexto = value;
                this.OnPropertyChanged("visibleTexto");
            }
        }
        public string visibleImagen
        {
            get { return this._visibleImagen; }
            set
            {
                if (string.Equals(this._visibleImagen, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._visibleImagen = value;
                this.OnPropertyChanged("visibleImagen");
            }
        }
        public string colorSuperior
        {
            get { return this._colorSuperior; }
            set
            {
                if (string.Equals(this._colorSuperior, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorSuperior = value;
                this.OnPropertyChanged("colorSuperior");
            }
        }
        public string colorImagen
        {
            get { return this._colorImagen; }
            set
            {
                if (string.Equals(this._colorImagen, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorImagen = value;
                this.OnPropertyChanged("colorImagen");
            }
        }
        public string colorInferior
        {
            get { return this._colorInferior; }
            set
            {
                if (string.Equals(this._colorInferior, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorInferior = value;
                this.OnPropertyChanged("colorInferior");
            }
        }
        public string colorLateral
        {
            get { return this._colorLateral; }
            set
            {
                if (string.Equals(this._colorLateral, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorLateral = value;
                this.OnPropertyChanged("colorLateral");
            }
        }
        
        public string colorProfesion
        {
            get { return this._colorProfesion; }
            set
            {
                if (string.Equals(this._colorProfesion, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorProfesion = value;
                this.OnPropertyChanged("colorProfesion");
            }
        }
        public string colorFacultad
        {
            get { return this._colorFacultad; }
            set
            {
                if (string.Equals(this._colorFacultad, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorFacultad = value;
                this.OnPropertyChanged("colorFacultad");
            }
        }
        public string colorEstado
        {
            get { return this._colorEstado; }
            set
            {
                if (string.Equals(this._colorEstado, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorEstado = value;
                this.OnPropertyChanged("colorEstado");
            }
        }
        public string colorTexto
        {
            get { return this._colorTexto; }
            set
            {
                if (string.Equals(this._colorTexto, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorTexto = value;
                this.OnPropertyChanged("colorTexto");
            }
        }
        public string colorNombre
        {
            get { return this._colorNombre; }
            set
            {
                if (string.Equals(this._colorNombre, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorNombre = value;
                this.OnPropertyChanged("colorNombre");
            }
        }
        public string colorNumeroIdentificacion
        {
            get { return this._colorNumeroIdentificacion; }
            set
            {
                if (string.Equals(this._colorNumeroIdentificacion, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._colorNumeroIdentificacion = value;
                this.OnPropertyChanged("colorNumeroIdentificacion");
            }
        }
        /// <summary>
        /// Visibility flag copied from InicioPage.Visible, stored as a string rather than a bool.
        /// </summary>
        public string Visible
        {
            get { return this._visible; }
            set
            {
                if (string.Equals(this._visible, value, StringComparison.Ordinal))
                {
                    return;
                }
                this._visible = value;
                this.OnPropertyChanged("Visible");
            }
        }


        #endregion


        /// <summary>
        /// Builds the popup in a fixed order: the layout first, then the frame height, then the
        /// copied data.
        /// </summary>
        public CarnetZoom()
		{
			// This must run before CarnetPrincipal is touched, because the generated
			// InitializeComponent is what creates and assigns the named XAML elements.
			InitializeComponent();
            // Converts the screen height from physical pixels to device-independent units by
            // dividing by the pixel density. For example, 2400 px at density 3 gives 800 units.
            var screenHeight = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density;
            // Leaves the frame about 69% of the screen height (1 - 1/3.2). Tracing 800 units: 800
            // / 3.2 = 250, so the request is 550.
            CarnetPrincipal.HeightRequest = screenHeight - screenHeight / 3.2;

            // Copies a snapshot of the shared static values. Later changes to InicioPage's members
            // do not reach an open popup, because nothing here reads them again. The assignment
            // order does not matter, since each setter touches only its own field.
            this.numeroIdentificacion = InicioPage.numeroIdentificacion;
            this.colorEstado = InicioPage.colorEstado;
            this.tipoIdentificacion = InicioPage.tipoIdentificacion;
            this.Nombre = InicioPage.Nombre;
            this.Iniciales = InicioPage.Iniciales;
            this.Correo = InicioPage.Correo;
            this.ProfesionPrograma = InicioPage.ProfesionPrograma;
            this.FacultadDepartamento = InicioPage.FacultadDepartamento;
            this.EstadoEstudiante = InicioPage.EstadoEstudiante;
            this.FotoUrl = InicioPage.FotoUrl;
            this.ProfesionalEn = InicioPage.ProfesionalEn;
            this.fuenteTamano = InicioPage.fuenteTamano;
            this.fuenteRol = InicioPage.fuenteRol;
            this.rol = InicioPage.rol;
            this.imagenLogo = InicioPage.imagenLogo;
            this.colorRol = InicioPage.colorRol;
            this.visibleTexto = InicioPage.visibleTexto;
            this.visibleImagen = InicioPage.visibleImagen;
            this.colorSuperior = InicioPage.colorSuperior;
            this.colorImagen = InicioPage.colorImagen;
            this.colorInferior = InicioPage.colorInferior;
            this.colorLateral = InicioPage.colorLateral;
            this.colorProfesion = InicioPage.colorProfesion;
            this.colorFacultad = InicioPage.colorFacultad;
            this.colorTexto = InicioPage.colorTexto;
            this.colorNombre = InicioPage.colorNombre;
            this.colorNumeroIdentificacion = InicioPage.colorNumeroIdentificacion;
            this.Visible = InicioPage.Visible;
        }


        /// <summary>
        /// Returns the words of str with the first character upper-cased and the rest lower-cased.
        /// For example, "mARIA jose" gives "Maria Jose". Splitting is only on the ' ' character, so
        /// tabs and other whitespace stay inside a word. A null str throws at Split; an empty
        /// string returns an empty string.
        /// </summary>
        public static string ToProper(string str)
        {
            // The output is grown by string concatenation one character at a time, so its cost
            // grows quadratically with the input length.
            string output = "";
            string[] words = str.Split(' ');

            // Empty entries come from repeated spaces and add nothing, because the separator is
            // only written inside the character loop. Tracing "a  b": the split gives ["a", "",
            // "b"]. "a" writes "A " (not the last word), "" writes nothing, and "b" writes "B", so
            // the result is "A B".
            for (int i = 0; i <= words.Length - 1; i++)
            {
                string word = words[i];
                for (int a = 0; a <= word.Length - 1; a++)
                {
                    if (a == 0)
                    {
                        // char.ToUpper and char.ToLower without a culture argument use the current
                        // culture, so results for letters such as 'i' can differ between devices.
                        output += char.ToUpper(word[a]).ToString();
                    }
                    else
                    {
                        output += char.ToLower(word[a]).ToString();
                    }
                    // A space follows the last character of every word except the final one. A
                    // trailing space in the input therefore survives: "hola " splits to ["hola",
                    // ""] and returns "Hola ".
                    if (i != words.Length - 1)
                    {
                        if (a == word.Length - 1)
                        {
                            output += " ";
                        }
                    }
                }
            }
            return output;
        }


        /// <summary>
        /// Pops the topmost popup with animation. The returned task is not awaited, so the method
        /// returns while the close is still in progress.
        /// </summary>
        private void ClosePage()
        {
            // close the currently opened popup page
            PopupNavigation.Instance.PopAsync(true);
        }

        /// <summary>
        /// Runs after the popup framework's own appearing animation. It raises the content's
        /// opacity to 1 over 250 ms, and returning the task lets the framework wait for the fade to
        /// finish.
        /// </summary>
        protected override Task OnAppearingAnimationEndAsync()
        {
            return Content.FadeTo(1, 250);
        }


        /// <summary>
        /// The mirror of the appearing fade: the content fades to opacity 0 over 250 ms before the
        /// framework begins its disappearing animation.
        /// </summary>
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(0, 250);
        }


        /// <summary>
        /// Public entry point for other code to dismiss this popup. It shares ClosePage's
        /// behaviour, including not waiting for the pop to complete.
        /// </summary>
        public void Close()
        {
            // close the currently opened popup page
            ClosePage();
        }

        /// <summary>
        /// Event handler that ignores its sender and arguments. It performs the same animated pop
        /// as ClosePage, so any tap routed here dismisses whichever popup is on top of the stack.
        /// </summary>
        private void Frame_Tapped(object sender, EventArgs e)
        {
            // close the currently opened popup page upon close button click
            PopupNavigation.Instance.PopAsync(true);
        }

    }

}
