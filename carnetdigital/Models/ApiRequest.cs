using Newtonsoft.Json;
using System;
using System.IO;
using System.Net;
using System.Text;

namespace carnetdigital.Models
{
    public class ApiRequest
    {
        /// <summary>
        /// Esta clase se encarga de desarrollar la lógica necesaria para crear el cuerpo de una peticion a través de la librería resquest
        /// </summary>
        /// <param name="Url">This the Url for the servie</param>
        /// <param name="metodo">Web action to develop the request, e.g.: "POST" OR "GET"</param>
        /// <param name="requestbody">body that is sent to server in conjunction with the request to give parameters</param>
        /// <returns>HttpWebResponse, it is necesary read the response of server on clases caller</returns>
        /// 

        private static string _urlApi = Environment.GetEnvironmentVariable("CARNET_API_URL") ?? "https://carnet.example/services/api/";
        /// <summary>
        /// Solicitud compares the method against these values, so changing Post or Get at runtime
        /// changes which branch a caller's method string takes.
        /// </summary>
        private static string _post = "POST";
        private static string _get = "GET";

        public static string UrlApi => _urlApi;

        public static string Post
        {
            get { return _post; }
            set { _post = value; }
        }

        public static string Get
        {
            get { return _get; }
            set { _get = value; }
        }

        /// <summary>
        /// Returns null on any failure, including non-2xx status codes, because GetResponse throws
        /// WebException for those; callers must check for null and dispose the response.
        /// </summary>
        public static HttpWebResponse Solicitud(string url, string metodo, string requestbody)
        {
            HttpWebResponse response;
            try
            {
                    //Dependiendo de si la peticion es GET  o POST. Se realizan tratamientos y conversiones diferentes
                if(metodo == Models.ApiRequest.Get)
                {
                    //Para la peticiones de tipo GET

                    //creacion del Webrequest
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url + "?" + requestbody);

                    request.Method = metodo;

                    //Recibiendo la respuest
                    response = (HttpWebResponse)request.GetResponse();

                }
                else
                {
                    //Para las peticione POST

                    //Creacion del Webrequest
                    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                    request.Method = metodo;

                    //codificando del body a bytes
                    byte[] bytes = Encoding.UTF8.GetBytes(requestbody);
                    request.ContentType = "application/x-www-form-urlencoded";
                    request.ContentLength = bytes.Length;

                    // The request stream is closed before GetResponse, which sends the request.
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(bytes, 0, bytes.Length);
                    }

                    //Recibiendo la respuesta
                    response = (HttpWebResponse)request.GetResponse();

                }

                return response;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //Esta es la URL base de la API, para las pruebas actuales
        public static String UrlApiCompleto(String route)
        {
            // The route is appended without a separator, so it must not start with "/" because
            // UrlApi already ends with one.
            return UrlApi + route;
        }
    }
}
