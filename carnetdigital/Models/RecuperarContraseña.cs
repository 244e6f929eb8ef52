/*
 * Supports password recovery. It looks up a user's contact data and asks the server to change the
 * password. Both calls return parsed JSON, or null on any failure.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;

namespace carnetdigital.Models
{
    public static class RecuperarContraseña
    {
        private static JObject _infoContacto;

        private static JObject JsonCambio;

        public static JObject InfoContacto
        {
            get { return _infoContacto; }
            set { _infoContacto = value; }
        }

        public static JObject ObtenerContacto(ContactoRequest contacto)
        {
            try
            {

                // The user name is URL-encoded before it is sent as the query value.
                string data = "usuario=" + WebUtility.UrlEncode(contacto.Usuario);

                var res = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("PersonaContacto/contacto"),
                    ApiRequest.Get, data);
                using (var streamReader = new StreamReader(res.GetResponseStream()))
                    _infoContacto = JObject.Parse(streamReader.ReadToEnd());

                // A reply whose Personaid has no value means no such user: the cache is cleared
                // and null is returned.
                if (_infoContacto["Personaid"].Value<string>() == null)
                {
                    _infoContacto = null;
                    return null;
                }

                return _infoContacto;
            }
            catch
            {
                return null;
            }
        }

        public static JObject CambioContraseña(string usuario,string nuevaContraseña)
        {
            try
            {
                // Both values are URL-encoded so special characters in the new password survive
                // the form body.
                string data = "usuario=" + WebUtility.UrlEncode(usuario) + "&contrasenaNueva=" + WebUtility.UrlEncode(nuevaContraseña);

                var res = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("login/cambioDeContrasena"),
                    ApiRequest.Post, data);
                using (var streamReader = new StreamReader(res.GetResponseStream()))
                    JsonCambio = JObject.Parse(streamReader.ReadToEnd());

                return JsonCambio;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
