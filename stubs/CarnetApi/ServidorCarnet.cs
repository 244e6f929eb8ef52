// Stand-in for the university's web API (not reachable here), on ASP.NET Core from the SDK's own
// framework. It serves every route that the app calls, in the shapes that its callers parse, over
// the data seeded from datos.json; writes change what later calls return for as long as it runs.
// SMS and e-mail are appended to an outbox file (one JSON line per message) instead of being sent.
// GET /almacen shows everything it holds; GET /ip is the IP-check page that Models/Log reads.
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace CarnetApi
{
    public static class ServidorCarnet
    {
        public static void Main(string[] args) => Construir(args).Run();

        static readonly JsonSerializerOptions formato = new JsonSerializerOptions { PropertyNamingPolicy = null };

        /// <summary>
        /// Builds the server over a fresh copy of the seed data. The outbox file comes from
        /// CARNETAPI_BANDEJA, or bandeja.jsonl in the temporary folder.
        /// </summary>
        public static WebApplication Construir(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var datos = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "datos.json"))).AsObject();
            string bandeja = Environment.GetEnvironmentVariable("CARNETAPI_BANDEJA")
                ?? Path.Combine(Path.GetTempPath(), "bandeja.jsonl");
            var cerrojo = new object();

            JsonArray Tabla(string nombre) => datos[nombre].AsArray();
            JsonObject Buscar(string tabla, string campo, string valor) =>
                Tabla(tabla).Select(n => n.AsObject()).FirstOrDefault(o => (string)o[campo] == valor);
            JsonObject Persona(string personaid) => Buscar("personas", "Personaid", personaid);
            IResult Json(JsonNode nodo) => Results.Text(nodo?.ToJsonString(formato) ?? "null", "application/json");
            IResult Estado(bool estado, string mensaje) => Json(new JsonObject { ["estado"] = estado, ["mensaje"] = mensaje });
            void Guardar(string tabla, JsonObject fila) => Tabla(tabla).Add(fila);

            async Task<IResult> Escribir(HttpRequest peticion, Func<IFormCollection, IResult> accion)
            {
                var form = await peticion.ReadFormAsync();
                lock (cerrojo)
                    return accion(form);
            }

            app.MapGet("/ip", (HttpContext ctx) => Results.Text(
                "<html><head><title>Current IP Check</title></head><body>Current IP Address: "
                + ctx.Connection.RemoteIpAddress.MapToIPv4() + "</body></html>", "text/html"));

            app.MapGet("/almacen", () => { lock (cerrojo) return Json(datos.DeepClone()); });

            var api = app.MapGroup("/services/api");

            api.MapPost("/Login/authenticateCarnet", (HttpRequest r) => Escribir(r, f =>
            {
                var usuario = Buscar("usuarios", "Usuarionombre", f["username"]);
                if (usuario == null || (string)usuario["Password"] != f["password"])
                    return Json(new JsonObject
                    {
                        ["mensaje"] = "Usuario o contraseña invalido",
                        ["estado"] = false,
                        ["Data"] = new JsonObject { ["DatosDeUsuario"] = new JsonObject(), ["token"] = null }
                    });
                var persona = Persona((string)usuario["Personaid"]);
                return Json(new JsonObject
                {
                    ["mensaje"] = "Bienvenido",
                    ["estado"] = true,
                    ["Data"] = new JsonObject
                    {
                        ["DatosDeUsuario"] = new JsonObject
                        {
                            ["Usuarioid"] = usuario["Usuarioid"].DeepClone(),
                            ["Personaid"] = usuario["Personaid"].DeepClone(),
                            ["Usuarionombre"] = usuario["Usuarionombre"].DeepClone(),
                            ["Nombrecompleto"] = persona["PersonaPrimerNombre"] + " " + persona["PersonaPrimerApellido"],
                            ["Tipodocumentoabreviatura"] = persona["TipoDocumentoAbreviatura"].DeepClone(),
                            ["Personanumerodocumento"] = persona["PersonaNumeroDocumento"].DeepClone(),
                            ["Personafotoruta"] = persona["rutafoto"].DeepClone(),
                            ["Usuarioestado"] = "ACTIVO",
                            ["Documento"] = persona["PersonaNumeroDocumento"].DeepClone(),
                            ["Esempleado"] = (persona["dataAdmin"].AsArray().Count + persona["dataDocente"].AsArray().Count > 0).ToString().ToLower()
                        },
                        ["token"] = Guid.NewGuid().ToString("N")
                    }
                });
            }));

            api.MapPost("/carnetdigital/loginiciosesion", (HttpRequest r) => Escribir(r, f =>
            {
                Guardar("logs", new JsonObject
                {
                    ["usuarioid"] = (string)f["usuarioid"],
                    ["personaid"] = (string)f["personaid"],
                    ["ippublica"] = (string)f["ippublica"],
                    ["ipprivada"] = (string)f["ipprivada"],
                    ["direccionmac"] = (string)f["direccionmac"]
                });
                return Estado(true, "Registro creado");
            }));

            api.MapGet("/carnetdigital/MisCarnet", (string personaid) =>
            {
                lock (cerrojo)
                {
                    var persona = Persona(personaid);
                    if (persona == null)
                        return Json(new JsonObject { ["Data"] = null, ["estado"] = false });
                    var data = persona.DeepClone().AsObject();
                    foreach (var (rol, arreglo) in new[] { ("estadoEstudiante", "dataEstudiante"), ("estadoEgresado", "dataEgresado"), ("estadoAdmin", "dataAdmin"), ("estadoDocente", "dataDocente") })
                        data[rol] = (data[arreglo].AsArray().Count > 0).ToString().ToLower();
                    return Json(new JsonObject { ["Data"] = data, ["estado"] = true });
                }
            });

            api.MapGet("/PersonaContacto/contacto", (string usuario) =>
            {
                lock (cerrojo)
                {
                    var u = Buscar("usuarios", "Usuarionombre", usuario);
                    var persona = u == null ? null : Persona((string)u["Personaid"]);
                    return Json(new JsonObject
                    {
                        ["Personaid"] = persona?["Personaid"].DeepClone(),
                        ["Personatelefonoprincipal"] = persona?["NumeroPersonal"].DeepClone(),
                        ["Personacorreoprincipal"] = persona?["CorreoPersonal"].DeepClone()
                    });
                }
            });

            api.MapPost("/login/cambioDeContrasena", (HttpRequest r) => Escribir(r, f =>
            {
                var usuario = Buscar("usuarios", "Usuarionombre", f["usuario"]);
                if (usuario == null)
                    return Estado(false, "Usuario no encontrado");
                usuario["Password"] = (string)f["contrasenaNueva"];
                return Estado(true, "Contraseña actualizada");
            }));

            void Enviar(string medio, string destino, string asunto, string mensaje)
            {
                var linea = new JsonObject { ["medio"] = medio, ["destino"] = destino, ["asunto"] = asunto, ["mensaje"] = mensaje };
                File.AppendAllText(bandeja, linea.ToJsonString() + "\n");
            }

            api.MapPost("/Mensaje/enviarSms", (HttpRequest r) => Escribir(r, f =>
            {
                Enviar("sms", f["numero"], null, f["mensajeSms"]);
                return Estado(true, "Mensaje enviado");
            }));

            api.MapPost("/Mensaje/enviarCorreo", (HttpRequest r) => Escribir(r, f =>
            {
                Enviar("correo", f["correo"], f["asunto"], f["mensajeCorreo"]);
                return Estado(true, "Correo enviado");
            }));

            api.MapGet("/pais", () => { lock (cerrojo) return Json(new JsonObject { ["Data"] = Tabla("paises").DeepClone() }); });
            api.MapGet("/Departamento", () => { lock (cerrojo) return Json(new JsonObject { ["Data"] = Tabla("departamentos").DeepClone() }); });
            api.MapGet("/Ciudad/CiudadesDepartamento", (string departamentoid) =>
            {
                lock (cerrojo)
                    return Json(new JsonObject { ["Data"] = new JsonArray(Tabla("ciudades").Where(c => (string)c["Departamentoid"] == departamentoid).Select(c => c.DeepClone()).ToArray()) });
            });
            api.MapGet("/SectorGeografico", () => { lock (cerrojo) return Json(Tabla("sectores").DeepClone()); });
            api.MapGet("/NomenclaturaVial", () => { lock (cerrojo) return Json(Tabla("nomenclaturas").DeepClone()); });
            api.MapPost("/carnetdigital/tiposugerencia", () => { lock (cerrojo) return Json(Tabla("tiposSugerencia").DeepClone()); });

            api.MapPost("/carnetdigital/SugerenciaCrear", (HttpRequest r) => Escribir(r, f =>
            {
                Guardar("sugerencias", new JsonObject
                {
                    ["tiposugerenciaid"] = (string)f["tiposugerenciaid"],
                    ["sugerenciadescripcion"] = (string)f["sugerenciadescripcion"],
                    ["personaid"] = (string)f["personaid"]
                });
                return Estado(true, "Sugerencia creada");
            }));

            IResult Actualizar(IFormCollection f, Action<JsonObject> cambio)
            {
                var persona = Persona(f["personaid"]);
                if (persona == null)
                    return Estado(false, "Persona no encontrada");
                cambio(persona);
                return Estado(true, "Datos actualizados");
            }

            api.MapPost("/InformacionPersonal/CrearActualizarCorreo", (HttpRequest r) => Escribir(r, f =>
                Actualizar(f, p => p["CorreoPersonal"] = (string)f["personacorreoprincipal"])));

            api.MapPost("/InformacionPersonal/CrearActualizarTelefono", (HttpRequest r) => Escribir(r, f =>
                Actualizar(f, p =>
                {
                    p["NumeroPersonal"] = (string)f["personatelefonoprincipal"];
                    p["PaisTelefono"] = (string)f["paisidtelefonoprincipal"];
                })));

            api.MapPost("/InformacionPersonal/CrearActualizarDireccion", (HttpRequest r) => Escribir(r, f =>
                Actualizar(f, p =>
                {
                    p["DireccionPersonal"] = (string)f["personaubicaciondireccion"];
                    p["Estrato"] = (string)f["estrato"];
                    p["CiudadDireccion"] = Buscar("ciudades", "Ciudadid", f["ciudadid"])?["Ciudadnombre"]?.DeepClone();
                })));

            api.MapPost("/InformacionPersonal/CrearComponentesDireccion", (HttpRequest r) => Escribir(r, f =>
                Actualizar(f, p => p["ComponentesDireccion"] = new JsonObject(f.Keys
                    .Where(k => k.StartsWith("personadireccion"))
                    .Select(k => KeyValuePair.Create(k, (JsonNode)JsonValue.Create((string)f[k])))))));

            return app;
        }
    }
}
