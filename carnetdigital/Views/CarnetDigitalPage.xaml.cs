/*
 * Keeps the tab icons in step with the selected tab, and opens a connection check when the chosen
 * tab is shown without internet. Both constructors hook tab changes to ChangeTabIcon, which
 * updates the icons by position and may replace the application's main page.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace carnetdigital.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CarnetDigitalPage : TabbedPage
{
	public CarnetDigitalPage()
	{
		InitializeComponent();
		CurrentPageChanged += delegate(object sender, EventArgs args)
		{
			ChangeTabIcon();
		};
	}

	public CarnetDigitalPage(int index)
	{
		InitializeComponent();
		// index must be a valid position in Children.
		CurrentPage = Children[index];
		// The handler is attached only after this, so this call sets the starting icons and checks
		// the connection.
		ChangeTabIcon();
		CurrentPageChanged += delegate(object sender, EventArgs args)
		{
			ChangeTabIcon();
		};
	}

	private void CargarDatosPersona()
	{
		_ = new Models.Persona();
	}

	private void ChangeTabIcon()
	{
		// Icons are matched to tabs by position, and each array holds four names, so the page must
		// not have more than four children.
		string[] iconos = { "home.png", "logo4.png", "message.png", "logo1.png" };
		string[] iconosSeleccionados = { "home_icon_selected.png", "logo4_selected.png", "message_selected.png", "logo1_selected.png" };
		for (int i = 0; i < Children.Count; i++)
		{
			if (CurrentPage == Children[i])
			{
				// The tab's position is passed on, so being offline on tab 2 opens
				// VerificarConexionPage(2).
				switch (i)
				{
				case 0:
					if (Connectivity.NetworkAccess != NetworkAccess.Internet)
					{
						Application.Current.MainPage = new VerificarConexionPage(0);
					}
					break;
				case 1:
					if (Connectivity.NetworkAccess != NetworkAccess.Internet)
					{
						Application.Current.MainPage = new VerificarConexionPage(1);
					}
					break;
				case 2:
					if (Connectivity.NetworkAccess != NetworkAccess.Internet)
					{
						Application.Current.MainPage = new VerificarConexionPage(2);
					}
					break;
				case 3:
					if (Connectivity.NetworkAccess != NetworkAccess.Internet)
					{
						Application.Current.MainPage = new VerificarConexionPage(3);
					}
					break;
				}
				Children[i].IconImageSource = iconosSeleccionados[i];
			}
			else
			{
				Children[i].IconImageSource = iconos[i];
			}
		}
	}
}
