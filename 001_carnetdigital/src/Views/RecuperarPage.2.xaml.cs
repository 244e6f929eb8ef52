using System;
using System.Security.Cryptography;
using carnetdigital.Models;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    public partial class RecuperarPage : ContentPage
    {
        private void btnEnviar_Clicked(object sender, EventArgs e)
        {
            if (allValid && txtPassword.Text == txtPassword2.Text)
            {
                //cambiar contraseña en la DB
                JsonCambio = RecuperarContraseña.CambioContraseña(txtUsuario.Text.ToLower(), txtPassword.Text);

                if (JsonCambio["estado"].Value<bool>() == true)
                {
                    limpiar();
                    LoginPage login = new LoginPage();

                    //mensaje de cambio de contraseña ocurrido con exito
                    Utilidades.SystemMessagge(1, "Cambio de contraseña realizado con éxito",
                    "Ahora puedes usar todas tus aplicaciones digitales Uniautónoma",
                    "Iniciar Sesion", "#594502", "#EDB804", login);
                }
                else
                {
                    Utilidades.SystemMessagge(2, "Hola! 🥺", "No eres tu somos nosotros 😣. " +
                    "Parece que tenemos un problema al intentar cambiar tu contraseña, por favor intenta mas tarde");
                }
            }
            else
            {
                //validar que se cumplieron los requisitos de contraseña
                if (txtPassword.Text != txtPassword2.Text)
                {
                    Utilidades.SystemMessagge(2, "Alto!", 
                    "Hola! por favor confirma la contraseña antes de continuar con el proceso de cambio de contraseña");
                }
                else
                {
                    Utilidades.SystemMessagge(2, "Alto!", 
                    "Hola! denbes cumplir con los requisitos minimos para cambiar la contraseña");
                }
            }
        }

        private void btnNuevoCodigo_Clicked(object sender, EventArgs e)
        {
            if (smsRadioButton.IsChecked || emailRadioButton.IsChecked)
            {
                byte[] bytes = new byte[4];
                using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
                {
                    rnd.GetBytes(bytes);
                }
                token = (100000 + BitConverter.ToUInt32(bytes, 0) % 900000).ToString();
                
                if(smsRadioButton.IsChecked)
                {
                    Utilidades.EnviarSms(numero, "Obvenex Informa:\n\nSu codigo de confirmacion es " + token + "\n\nSi usted no ha solicitado esta acción, por favor ignore este mensaje");
                }
                else{
                    Utilidades.EnviarCorreo(correo, "RECUPERAR CONTRASEÑA", "Hemos recibido una solicitud para recuperar la contraseña de su cuenta de la Universidad Ejemplo.<br>Su codigo de confirmacion es:" + token + "<br>Si usted no ha solicitado esta acción, por favor ignore este mensaje");
                }
                Utilidades.SystemMessagge(1, "Nuevo código enviado", "Revisa las últimas notificaciones del dispositivo.");
            }
        }

        private void OnBackButtonClicked(object sender, EventArgs e)
        {
            if (Page1.IsVisible)
            {
                Navigation.PopModalAsync();
            }
            else if (Page2.IsVisible)
            {
                Page1.IsVisible = true;
                Page2.IsVisible = false;
                
                bv2.BackgroundColor = Color.Gray;

                labelHeader.Text = "Recuperar Credenciales";
                lblPasos.Text = "Paso 1 de 4";
            }
            else if(Page3.IsVisible)
            {
                Page2.IsVisible = true;
                Page3.IsVisible = false;
                
                bv3.BackgroundColor = Color.Gray;

                labelHeader.Text = "Métodos de recuperacion";
                lblPasos.Text = "Paso 2 de 4";
            }
            else
            {
                Page3.IsVisible = true;
                Page4.IsVisible = false;
                
                bv4.BackgroundColor = Color.Gray;

                labelHeader.Text = "Verificación";
                lblPasos.Text = "Paso 3 de 4";
            }
        }
        
        private async void btnvolverInicio_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private void limpiar()
        {
            Page4.IsVisible = false;
            Page1.IsVisible = true;
            bv1.BackgroundColor = Color.Gray;
            bv2.BackgroundColor = Color.Gray;
            bv4.BackgroundColor = Color.Gray;
            bv3.BackgroundColor = Color.Gray;
            token = "";
            if (entry1.Text != null)
            {
                entry1.Text = entry2.Text = entry3.Text = entry4.Text = entry5.Text = entry6.Text = "";
            }
    
            //borrar controles de los pasos

            smsRadioButton.IsChecked = false;
    
            emailRadioButton.IsChecked = false;
    
            txtPassword.Text = null;
    
            txtPassword2.Text = null;

            //reinicio del label de los pasos y el label del header
            labelHeader.Text = "Recuperar Credenciales";

            lblPasos.Text = "Paso 1 de 4";
        }
    }
}
