/*
 * Signs a user in and keeps the outcome in static properties that the whole app shares. It posts
 * the credentials, reads the JSON reply into a Response, and stores the user data and person id.
 * On success it records the sign-in through Log. Callers read Logged and Mensaje after
 * Authenticate returns.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json;

namespace carnetdigital.Models
{
    public static class Login
    {
        public static bool Logged { get; set; }
        public static string Mensaje { get; set; }
        public static string Personaid { get; set; }
        public static DatosDeUsuario DatosUsuario { get; set; }

        public static void Authenticate(LoginRequest login)
        {
            try
            {
                // Both fields are URL-encoded, so characters such as "&" or "=" in a password do
                // not break the form body.
                string data = "username=" + WebUtility.UrlEncode(login.Usuario) + "&password=" + WebUtility.UrlEncode(login.Password);

                var res = ApiRequest.Solicitud(
                    ApiRequest.UrlApiCompleto("Login/authenticateCarnet"),
                    ApiRequest.Post, data);
                // On any non-OK status only Logged changes, and Mensaje keeps its previous value.
                if (res.StatusCode == HttpStatusCode.OK)
                {
                    using (var flujo = res.GetResponseStream())
                    using (var reader = new StreamReader(flujo))
                    {
                        var response = JsonConvert.DeserializeObject<Response>(reader.ReadToEnd());
                        if (response.Data != null)
                        {
                            // DatosUsuario is stored before the id check, so it stays set even
                            // when the sign-in is rejected.
                            DatosUsuario = response.Data.DatosDeUsuario;
                            // A reply without a person id counts as a failure and returns before
                            // any log entry.
                            if (DatosUsuario.Personaid == null)
                            {
                                Logged = false;
                                return;
                            }
                            Personaid = DatosUsuario.Personaid;
                        }
                        else
                        {
                            Logged = false;
                            return;
                        }
                        // Logged follows the server's flag, so a reply with data can still leave
                        // the user signed out.
                        Logged = response.estado;
                        Mensaje = response.mensaje;
                        try
                        {
                            Log.CrearLogInicioSesion(DatosUsuario.Usuarioid, DatosUsuario.Personaid);
                        }
                        catch (Exception ex)
                        {
                            // If recording the sign-in fails, a second entry is sent with "ex" and
                            // the error text in place of the ids.
                            Log.CrearLogInicioSesion("ex", ex.Message);
                        }
                    }
                }
                else Logged = false;
            }
            catch (Exception ex)
            {
                // Any exception leaves the user signed out and puts the exception text in Mensaje.
                // The failure is logged too, and an exception from that logging call propagates.
                Logged = false;
                Mensaje = ex.Message;
                Log.CrearLogInicioSesion("ex", ex.Message);
            }
        }
    }
}
