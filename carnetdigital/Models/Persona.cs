/*
 * Fetches a person's carnet data from the API and caches it in a static field. The cache is shared
 * by every instance and lasts until it is cleared.
 */
using System;
using System.Dynamic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace carnetdigital.Models
{
    public class Persona
    {
        class DatosDeEstudianteOEgresado
        {
            public string Personaid { get; set; }
        }

        /// <summary>
        /// Static, so every Persona instance and the InfoPersona property see the same cached
        /// object.
        /// </summary>
        private static JObject _infoPersona;

        public static JObject InfoPersona
        {
            get { return _infoPersona; }
            set { _infoPersona = value; }
        }

        public JObject ConsultarPersona(string personaid)
        {
            try
            {
                // Once the cache is filled, later calls return it for any personaid without a
                // request.
                if (_infoPersona == null)
                {
                    string data = "personaid=" + personaid;

                    var res = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("carnetdigital/MisCarnet"),
                        ApiRequest.Get, data);

                    using (var streamReader = new StreamReader(res.GetResponseStream()))
                        _infoPersona = JObject.Parse(streamReader.ReadToEnd());
                }
                return _infoPersona;
            }
            catch (Exception)
            {
                // A failed request or parse leaves the cache null, so the next call tries again.
                return null;
            }
        }

        /// <summary>
        /// Must be called before data for a different person can be fetched.
        /// </summary>
        public void LimpiarDatosPersona()
        {
            _infoPersona = null;
        }
    }
}
