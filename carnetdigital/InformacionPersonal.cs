/*
 * Calls the remote API to update personal data and to load the catalogues used to build addresses.
 * The Crear methods join their arguments into a key=value&key=value string and send it with
 * ApiRequest.Post to a path resolved by ApiRequest.UrlApiCompleto. They parse the reply body as a
 * JObject without checking the status code. The Obtener methods send ApiRequest.Get requests and
 * return an empty list when the status is not OK. Every method catches all exceptions and returns
 * null, so callers must tell a null failure from an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using carnetdigital.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace carnetdigital
{
    /// <summary>
    /// Every member is static, and the members share no state beyond the ApiRequest helpers.
    /// </summary>
    public class InformacionPersonal
    {
        /// <summary>
        /// The e-mail address is URL-encoded into the body. The parsed JSON reply is returned, or
        /// null if sending, reading or parsing throws.
        /// </summary>
        public static JObject CrearActualizarCorreo(string personaid, string personacorreoprincipal, string personacorreoprincipalvalidado,
                                                string usuario, string registroestado)
        {
            try
            {
                // This empty object is replaced by the parsed body, or abandoned when an exception
                // jumps to the catch.
                JObject response = new JObject();
                // Only the e-mail is encoded; personaid, the validated flag, usuario and
                // registroestado go in raw, so they must not contain '&', '=' or '+'.
                string data = "personaid=" + personaid + "&personacorreoprincipal=" + WebUtility.UrlEncode(personacorreoprincipal) + "&personacorreoprincipalvalidado=" + personacorreoprincipalvalidado + "&usuario=" + usuario + "&registroestado=" + registroestado;

                // A body that is not a JSON object, such as an array or an HTML error page, makes
                // JObject.Parse throw, and the catch turns that into null.
                using (var streamReader = new StreamReader(ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("InformacionPersonal/CrearActualizarCorreo"), ApiRequest.Post, data).GetResponseStream()))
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
        /// Sends the phone data as CrearActualizarCorreo does, but no field is URL-encoded. A phone
        /// given as +1234 would reach a standard form decoder as a space followed by 1234.
        /// </summary>
        public static JObject CrearActualizarTelefono(string personaid, string personatelefonoprincipal, string paisidtelefonoprincipal,
                                               string personatelefonoprincipalvalidado, string usuario, string registroestado)
        {
            try
            {
                JObject response = new JObject();
                string data = "personaid=" + personaid + "&personatelefonoprincipal=" + personatelefonoprincipal + "&paisidtelefonoprincipal=" + paisidtelefonoprincipal + "&personatelefonoprincipalvalidado=" + personatelefonoprincipalvalidado + "&usuario=" + usuario + "&registroestado=" + registroestado;

                using (var streamReader = new StreamReader(ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("InformacionPersonal/CrearActualizarTelefono"), ApiRequest.Post, data).GetResponseStream()))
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
        /// Only the free-text address is encoded; ciudadid and estrato are sent raw and come first
        /// in the body. Returns null on any exception.
        /// </summary>
        public static JObject CrearActualizarDireccion(string ciudadid, string estrato, string personaid, string personaubicaciondireccion, string usuario, string registroestado)
        {
            try
            {
                JObject response = new JObject();
                string data = "ciudadid=" + ciudadid + "&estrato=" + estrato + "&personaid=" + personaid + "&personaubicaciondireccion=" + WebUtility.UrlEncode(personaubicaciondireccion) + "&usuario=" + usuario + "&registroestado=" + registroestado;

                using (var streamReader = new StreamReader(ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("InformacionPersonal/CrearActualizarDireccion"), ApiRequest.Post, data).GetResponseStream()))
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
        /// Sends twelve address components, each URL-encoded. WebUtility.UrlEncode returns null for
        /// a null component, and concatenation turns that into an empty value, so unused components
        /// can be passed as null. personaid, usuario and registroestado are sent raw.
        /// </summary>
        public static JObject CrearComponentesDireccion(string personaid, string personadireccionprimercomponente, string personadireccionsegundocomponente, string personadirecciontercercomponente, string personadireccioncuartocomponente, string personadireccionquintocomponente, string personadireccionsextocomponente,
            string personadireccionseptimocomponente, string personadireccionoctavocomponente, string personadireccionnovenocomponente, string personadirecciondecimocomponente, string personadireccionundecimocomponente, string personadireccionduodecimocomponente, string usuario, string registroestado)
        {
            try
            {
                JObject response = new JObject();
                string data = "personaid=" + personaid + "&personadireccionprimercomponente=" + WebUtility.UrlEncode(personadireccionprimercomponente) + "&personadireccionsegundocomponente=" + WebUtility.UrlEncode(personadireccionsegundocomponente)
                + "&personadirecciontercercomponente=" + WebUtility.UrlEncode(personadirecciontercercomponente) + "&personadireccioncuartocomponente=" + WebUtility.UrlEncode(personadireccioncuartocomponente) + "&personadireccionquintocomponente=" + WebUtility.UrlEncode(personadireccionquintocomponente) + "&personadireccionsextocomponente=" + WebUtility.UrlEncode(personadireccionsextocomponente)
            + "&personadireccionseptimocomponente=" + WebUtility.UrlEncode(personadireccionseptimocomponente) + "&personadireccionoctavocomponente=" + WebUtility.UrlEncode(personadireccionoctavocomponente) + "&personadireccionnovenocomponente=" + WebUtility.UrlEncode(personadireccionnovenocomponente) + "&personadirecciondecimocomponente=" + WebUtility.UrlEncode(personadirecciondecimocomponente) + "&personadireccionundecimocomponente=" + WebUtility.UrlEncode(personadireccionundecimocomponente) + "&personadireccionduodecimocomponente=" + WebUtility.UrlEncode(personadireccionduodecimocomponente) + "&usuario=" + usuario + "&registroestado=" + registroestado;

                using (var streamReader = new StreamReader(ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("InformacionPersonal/CrearComponentesDireccion"), ApiRequest.Post, data).GetResponseStream()))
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
        /// Expects the body to be a bare JSON array. A non-OK status returns an empty list, while
        /// an exception, including a malformed body, returns null.
        /// </summary>
        public static List<SectoresGeograficos> ObtenerSectoresGeograficos()
        {
            try
            {
                var httpResponse = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("SectorGeografico"), ApiRequest.Get, "");
                List<SectoresGeograficos> sectores = new List<SectoresGeograficos>();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        sectores = JsonConvert.DeserializeObject<List<SectoresGeograficos>>(streamReader.ReadToEnd());
                    }
                }

                return sectores;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Same pattern as ObtenerSectoresGeograficos against the NomenclaturaVial path: bare
        /// array, empty list on non-OK, null on exception.
        /// </summary>
        public static List<NomenclaturaVial> ObtenerNomenclaturaVial()
        {
            try
            {
                var httpResponse = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("NomenclaturaVial"), ApiRequest.Get, "");
                List<NomenclaturaVial> nomenclaturas = new List<NomenclaturaVial>();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        nomenclaturas = JsonConvert.DeserializeObject<List<NomenclaturaVial>>(streamReader.ReadToEnd());
                    }
                }

                return nomenclaturas;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Expects an object whose Data property is an array. If Data is absent, the null indexer
        /// result reaches ToObject and throws; if Data is not an array, the cast throws. Both cases
        /// end in null.
        /// </summary>
        public static List<Departamento> ObtenerDepartamentos()
        {
            try
            {
                var httpResponse = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("Departamento"), ApiRequest.Get, "");
                List<Departamento> departamentos = new List<Departamento>();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        departamentos = ((JArray)JObject.Parse(streamReader.ReadToEnd())["Data"]).ToObject<List<Departamento>>();
                    }
                }

                return departamentos;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// departamentoid is passed unencoded as the data argument of a GET request; the reply is
        /// read from Data exactly as in ObtenerDepartamentos.
        /// </summary>
        public static List<Ciudad> ObtenerCiudadesDepartamentos(string departamentoid)
        {
            try
            {
                string data = "departamentoid=" + departamentoid;

                var httpResponse = ApiRequest.Solicitud(ApiRequest.UrlApiCompleto("Ciudad/CiudadesDepartamento"), ApiRequest.Get, data);
                List<Ciudad> ciudades = new List<Ciudad>();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                    {
                        ciudades = ((JArray)JObject.Parse(streamReader.ReadToEnd())["Data"]).ToObject<List<Ciudad>>();                       
                    }
                }

                return ciudades;
            }
            catch
            {
                return null;
            }
        }

    }
}
