using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using carnetdigital.Entidades;
using carnetdigital.Models;
using carnetdigital.Services;
using carnetdigital.Utils;
using carnetdigital.Views;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Popup
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EditarCelularPage : PopupPage
	{
		private readonly carnetdigital.Entidades.PersonasModelResponse.PersonasRow _datos;
		private readonly PersonasPage _paginaRegreso;

		private int _pasoActual = 1;

		public EditarCelularPage ( carnetdigital.Entidades.PersonasModelResponse.PersonasRow datos, PersonasPage paginaRegreso )
		{
			InitializeComponent();

			_datos = datos;
			_paginaRegreso = paginaRegreso;

			if (_datos != null)
				txtcelular.Text = _datos.CELULAR;

			ActualizarIndicadoresPasos();
		}

		/// Solo el 1er paso es editable
		private void ActualizarIndicadoresPasos ()
		{
			switch (_pasoActual)
			{
				case 1:
					btnNuevoCodigo.IsVisible = false;
					btnConfirmar.IsVisible = false;
					btnCancelar.IsVisible = true;
					btnSiguiente.IsVisible = true;
					entry1.IsReadOnly = false;
					btnCancelar.Text = "Cancelar";
					btnSiguiente.Text = "Siguiente";
					btnSiguiente.Clicked += BtnSiguiente_Clicked1;
					btnCancelar.Clicked += BtnCancelar_Clicked;
					paso1.BackgroundColor = Color.White;
					paso2.BackgroundColor = Color.Gray;
					paso11.BackgroundColor = Color.White;
					paso22.BackgroundColor = Color.Gray;
					tituloPaso.Text = "EDITAR CELULAR";
					gridPaso1.IsVisible = true;
					gridPaso2.IsVisible = false;

					break;
				case 2:
					btnNuevoCodigo.IsVisible = true;
					btnConfirmar.IsVisible = true;
					btnCancelar.IsVisible = false;
					btnSiguiente.IsVisible = false;
					entry1.IsReadOnly = true;
					entry2.IsReadOnly = true;
					entry3.IsReadOnly = true;
					entry4.IsReadOnly = true;
					entry5.IsReadOnly = true;
					entry6.IsReadOnly = true;
					paso1.BackgroundColor = Color.Gray;
					paso2.BackgroundColor = Color.White;
					paso11.BackgroundColor = Color.Gray;
					paso22.BackgroundColor = Color.White;
					tituloPaso.Text = "CONFIRMAR";
					gridPaso1.IsVisible = false;
					gridPaso2.IsVisible = true;
					btnConfirmar.Clicked += async (s, e) =>
					{
						RegistrarInfoSinFoto registrarInfoSinFoto = new RegistrarInfoSinFoto();
						await registrarInfoSinFoto.RegistrarInformacion(
								   txtcelular.Text,
								   "",
								   "",
								   "",
								   _datos.CARNET,
								   "",
								   0,
								   0,
								   0,
								   0,
								   0,
								   0,
								   _datos.PERSONA,
								   new List<int>(),
								   new List<string>(),
								   new List<string>(),
								   0, 0, 0, 0, 0
							   );

						if (_paginaRegreso is PersonasPage personasPage)
						{

							await personasPage.RecargarClienteConFiltros();
							await PopupNavigation.Instance.PopAsync();
						}
					};

					btnNuevoCodigo.Clicked += async (s, e) =>
					{
						if (_datos == null || string.IsNullOrWhiteSpace(txtcelular.Text))
						{
							await Application.Current.MainPage.DisplayAlert("Error", "No se pudo enviar el SMS: datos no disponibles.", "Aceptar");
							return;
						}

						try
						{
							await ObtenerToken();
							var token = Preferences.Get("token", string.Empty);
							var apiSms = new ApiSmsService();
							var response = await apiSms.EnviarSmsAsync
							(   _datos?.CARNET,
								$"+591{txtcelular.Text}",
								null,   // CodigoDesde
								null,   // CodigoAleatorio
								token
							);

							if (response == null || !response.Exito)
							{
								await Application.Current.MainPage.DisplayAlert("Error", $"No se pudo enviar el SMS.\nDetalle: {response?.Mensaje ?? "Sin respuesta"}", "Aceptar");
							}
							else
							{
								var fechaVencimiento = response.FechaVencimiento?.ToString("dd/MM/yyyy HH:mm") ?? "Desconocida";
								await Application.Current.MainPage.DisplayAlert("Éxito", $"SMS enviado correctamente\nCódigo: {response.Codigo}\nVence: {fechaVencimiento}", "Aceptar");

							}
						}
						catch (Exception ex)
						{
							await Application.Current.MainPage.DisplayAlert("Error", $"Ocurrió un error al enviar el SMS.\nDetalle: {ex.Message}", "Aceptar");
						}
					};

					break;
			}
		}


		private async void BtnCancelar_Clicked ( object sender, EventArgs e )
		{
			await PopupNavigation.Instance.PopAsync();
			
		}

		private async void BtnSiguiente_Clicked1 ( object sender, EventArgs e )
		{
			try
			{
				await ObtenerToken();
				var token = Preferences.Get("token", string.Empty);

				if (string.IsNullOrWhiteSpace(txtcelular.Text))
				{
					await Application.Current.MainPage.DisplayAlert("Error", "Verifique que el teléfono esté completo.", "Aceptar");
					return;
				}

				var apiSms = new ApiSmsService();
				var response = await apiSms.EnviarSmsAsync
				(   _datos?.CARNET,
					$"+591{txtcelular.Text}",
					null,   // CodigoDesde
					null,   // CodigoAleatorio
					token
				);

				if (response == null || !response.Exito)
				{
					await Application.Current.MainPage.DisplayAlert("Error",
						$"No se pudo enviar el SMS.\nDetalle: {response?.Mensaje ?? "Sin respuesta"}",
						"Aceptar");
				}
				else
				{
					_pasoActual = 2;
					ActualizarIndicadoresPasos();
				}
			}
			catch (Exception ex)
			{
				await Application.Current.MainPage.DisplayAlert("Error",
					$"Ocurrió un error al enviar el SMS.\nDetalle: {ex.Message}",
					"Aceptar");
			}
		}

		private async Task ObtenerToken ()
		{
			var usuario = Preferences.Get("usuario", string.Empty);
			var password = Preferences.Get("password", string.Empty);

			var api = new ApiUsuarioPassword();
			var usuarioResponse = await api.GetUsuarios(usuario, password);

			if (usuarioResponse.Rows.Count > 0)
			{
				var usuarioRow = usuarioResponse.Rows[0];
				Preferences.Set("token", usuarioRow.TOKEN);
				Preferences.Set("usuario_id", usuarioRow.USUARIO); // Guardamos el ID del usuario
			}
		}
	}
}
