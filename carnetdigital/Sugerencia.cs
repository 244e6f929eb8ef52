/*
 * Loads suggestion types and submits a suggestion for the person in Login.Personaid.
 * ObtenerTiposSugerencias follows the usual pattern: an empty list on a non-OK status and null on
 * any exception.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using carnetdigital.Models;
using Newtonsoft.Json;

namespace carnetdigital
{
    public class Sugerencia
    {
        public static List<TipoSugerencia> ObtenerTiposSugerencias()
        {
            try
            {
                // The type list is requested with ApiRequest.Post and an empty body, not with Get.
                var httpResponse = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("carnetdigital/tiposugerencia"), ApiRequest.Post, "");
                List<TipoSugerencia> sugerencias = new List<TipoSugerencia>();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        sugerencias = JsonConvert.DeserializeObject<List<TipoSugerencia>>(streamReader.ReadToEnd());
                    }
                }

                return sugerencias;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Has no try/catch, so exceptions from building or sending the request reach the caller.
        /// The response is closed unread, so success is not reported.
        /// </summary>
        public static void CrearSugerencia(int TipoSugerenciaId, string Sugerencia)
        {
            // Login.Personaid must be set first, as App does at startup or in RefreshDataBase;
            // only the description is URL-encoded.
            string data = "tiposugerenciaid=" + TipoSugerenciaId.ToString() +
                                       "&sugerenciadescripcion=" + WebUtility.UrlEncode(Sugerencia) + "&personaid="+Login.Personaid;
            var httpResponse = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("carnetdigital/SugerenciaCrear"), ApiRequest.Post, data);            
            httpResponse?.Close();
        }

       
    }
}
