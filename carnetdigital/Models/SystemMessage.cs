/*
 * Shows a one-button alert through Acr.UserDialogs and returns without waiting for the user to
 * dismiss it.
 */
using Acr.UserDialogs;

namespace carnetdigital.Models
{
    public static class SystemMessage
    {
        public static void Message(string mensaje, string tituloMensaje, string okMensaje)
        {
            UserDialogs.Instance.Alert(new AlertConfig()
            {
                Message = mensaje,
                OkText = okMensaje,
                Title = tituloMensaje
            });
        }
    }
}
