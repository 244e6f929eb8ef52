using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditarDireccionPage : PopupPage
	{
        /// <summary>
        /// Static, so the values outlive each popup instance and every page shares one copy. comp5
        /// starts as "#" and comp9 as "-", while the other fields start empty.
        /// </summary>
        public static string idDepartamento = "", idCiudad = "", idEstrato = "", comp1 = "", idcomp1 = "",
                             comp2 = "", idcomp2 = "", comp3 = "", idcomp3 = "", comp4 = "", idcomp4 = "",
                             comp5 = "#", idcomp5 = "", comp6 = "", idcomp6 = "", comp7 = "", idcomp7 = "",
                             comp8 = "", idcomp8 = "", comp9 = "-", idcomp9 = "", comp10 = "", idcomp10 = "",
                             comp11 = "", idcomp11 = "", comp12 = "", idcomp12 = "";
    }
}
