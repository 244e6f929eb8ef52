using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace carnetdigital.Models
{
    /// <summary>
    /// Desc: Clase para encapsular los metodos que sean necesarios para 
    /// el perfil
    /// </summary>
    public class EditarPerfil
    {
        // static JObject variable
        private static JObject _ListaPaises;

        // static JObject property
        public static JObject ListaPaises
        {
           get
          {
                return _ListaPaises;
          }
          // Setting this replaces the cache, so ConsultarPaises returns that value without a
          // server request.
          set
            {
                _ListaPaises = value;
            }
    }

        /// <summary>
        /// Desc: Solicita una lista de paises almacenada en el 
        /// servidor
        /// </summary>
        /// <returns></returns>
        public JObject ConsultarPaises()
        {
            try
            {
                // The field is static, so the list is fetched once per process and shared by every
                // instance until LimpiarDatosPaises clears it.
                if (_ListaPaises == null)
                {
                   string Datos = "";
                   var Respuesta = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("pais"), ApiRequest.Get, Datos);

                    using (StreamReader Flujo = new StreamReader(Respuesta.GetResponseStream()))
                    {
                            _ListaPaises = JObject.Parse(Flujo.ReadToEnd());
                    }

                }
                 
                return _ListaPaises;
                
           }
            catch (Exception)
            {
                // Any failure, including a response that is not a JSON object, returns null and
                // leaves the cache empty, so the next call tries again.
                return null;
            }
            
        }

        /// <summary>
        /// Desc: Limpiar el dato estatico creado de JObject para que vuelva 
        /// a consultar la Api de paises para que de este modo se traiga las 
        /// ultimas actualizaciones guardadas en la base de datos del servidor
        /// </summary>
        public void LimpiarDatosPaises()
        {
            _ListaPaises = null;
        }
    }
}
