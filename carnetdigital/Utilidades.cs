/*
 * Shows system messages as popups through Rg.Plugins.Popup, sends SMS and e-mail through the API,
 * and title-cases text. The three SystemMessagge overloads are async void, so callers cannot await
 * the popup or catch errors from PushAsync. EnviarSms and EnviarCorreo post URL-encoded form data
 * and parse the reply as a JObject, returning null on any exception.
 */
using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using carnetdigital.Models;
using carnetdigital.Popup;

namespace carnetdigital
{
    public class Utilidades
    {
        public static async void SystemMessagge(int tipoMensaje, string mensaje)
        {
            // This overload hands its values over through static fields on PopupSystemMessagge,
            // set before the popup is built, so overlapping calls share them. The other overloads
            // pass their values to a constructor.
            PopupSystemMessagge.TipoMensaje = tipoMensaje;
            PopupSystemMessagge.mensaje = mensaje;
            await PopupNavigation.Instance.PushAsync(new PopupSystemMessagge(), true);
        }

        public static async void SystemMessagge(int tipoMensaje, string titulo, string mensaje)
        {
            await PopupNavigation.Instance.PushAsync(new PopupSystemMessagge(tipoMensaje, titulo, mensaje), true);
        }

        /// <summary>
        /// The button text, colors and page go unchanged to PopupMessageBtn; the colors arrive as
        /// strings.
        /// </summary>
        public static async void SystemMessagge(int TipoMensaje, string titulo, string mensaje, string textBtn, string textColorBtn, string ColorBtn, Page page)
        {
            await PopupNavigation.Instance.PushAsync(new PopupMessageBtn(TipoMensaje, titulo, mensaje, textBtn, textColorBtn, ColorBtn, page), true);
        }

        public static JObject EnviarSms(string numero, string mensaje)
        {
            try
            {
                JObject response = new JObject();
                // Both the number and the text are encoded, so a number such as +1234 keeps its
                // plus sign.
                string data = "numero=" + WebUtility.UrlEncode(numero) + "&mensajeSms=" + WebUtility.UrlEncode(mensaje);

                using (var streamReader = new StreamReader(ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("Mensaje/enviarSms"), ApiRequest.Post, data).GetResponseStream()))
                {
                    response = JObject.Parse(streamReader.ReadToEnd());
                }

                return response;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// The address, subject and body are URL-encoded into the request. Returns null on any
        /// exception.
        /// </summary>
        public static JObject EnviarCorreo(string correo, string asunto, string mensaje)
        {
            try
            {
                JObject response = new JObject();
                string data = "correo=" + WebUtility.UrlEncode(correo) + "&asunto="+ WebUtility.UrlEncode(asunto) + "&mensajeCorreo=" + WebUtility.UrlEncode(mensaje);

                using (var streamReader = new StreamReader(ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("Mensaje/enviarCorreo"), ApiRequest.Post, data).GetResponseStream()))
                {
                    response = JObject.Parse(streamReader.ReadToEnd());
                }

                return response;
            }
            catch (Exception e)
            {
                return null;
            }
        }

        /// <summary>
        /// Capitalizes the first letter of each space-separated word and lowercases the rest, so
        /// "hELLO wORLD" becomes "Hello World". A null str throws. Empty words from repeated spaces
        /// add nothing, so "ana  maria" becomes "Ana Maria", but a trailing space is kept: "ana "
        /// becomes "Ana ".
        /// </summary>
        public static string ToProper(string str)
        {
            string temp = "";
            string[] arr = str.Split(' ');
            for (int j = 0; j <= arr.Length - 1; j++)
            {
                string aux = arr[j];
                for (int i = 0; i <= aux.Length - 1; i++)
                {

                    if (i == 0)
                    {
                        temp += Char.ToUpper(aux[i]).ToString();
                    }
                    else
                    {
                        temp += Char.ToLower(aux[i]).ToString();
                    }

                    // Adds the separator after the last letter of every word except the final one,
                    // so words keep single spaces between them.
                    if (j != arr.Length - 1 && i == aux.Length - 1)
                    {
                        temp += " ";
                    }

                }
            }

            return temp;
        }
    }
}
