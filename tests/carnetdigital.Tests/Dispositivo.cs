using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using carnetdigital;
using carnetdigital.Models;
using carnetdigital.Views;
using CarnetApi;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace carnetdigital.Tests
{
    /// <summary>
    /// The phone and the university's server for the tests: one UI thread for the whole run, the
    /// API stand-in on this machine, and a fresh start of the app as the launcher does it.
    /// </summary>
    static class Dispositivo
    {
        static readonly object cerrojo = new object();
        static bool preparado;
        static string urlServidor;
        static WebApplication servidor;
        public static string Bandeja { get; private set; }
        static string carpetaDatos;

        static void Preparar()
        {
            lock (cerrojo)
            {
                if (preparado)
                    return;
                var carpeta = Directory.CreateTempSubdirectory("carnet-pruebas").FullName;
                carpetaDatos = Path.Combine(carpeta, "datos");
                Directory.CreateDirectory(carpetaDatos);
                Bandeja = Path.Combine(carpeta, "bandeja.jsonl");
                var escucha = new TcpListener(IPAddress.Loopback, 0);
                escucha.Start();
                int puerto = ((IPEndPoint)escucha.LocalEndpoint).Port;
                escucha.Stop();
                urlServidor = "http://127.0.0.1:" + puerto;
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", carpetaDatos);
                Environment.SetEnvironmentVariable("CARNETAPI_BANDEJA", Bandeja);
                Environment.SetEnvironmentVariable("CARNET_API_URL", urlServidor + "/services/api/");
                Environment.SetEnvironmentVariable("CARNET_IPCHECK_URL", urlServidor + "/ip");
                var listo = new ManualResetEventSlim();
                new Thread(() =>
                {
                    Looper.PrepareMainLooper();
                    listo.Set();
                    Looper.Loop();
                }) { IsBackground = true, Name = "main" }.Start();
                listo.Wait();
                preparado = true;
            }
        }

        public static string RutaBaseDatos => Path.Combine(carpetaDatos, "aplicacion.db3");

        public static void IniciarServidor()
        {
            Preparar();
            DetenerServidor();
            servidor = ServidorCarnet.Construir(new[] { "--urls", urlServidor, "--Logging:LogLevel:Default=Warning" });
            servidor.StartAsync().Wait();
        }

        public static void DetenerServidor()
        {
            servidor?.StopAsync().Wait();
            servidor?.DisposeAsync().AsTask().Wait();
            servidor = null;
        }

        /// <summary>
        /// A new phone state: server data as seeded, an empty outbox, no session stored, online,
        /// Android, and the app's static state as a new process has it.
        /// </summary>
        public static void Restablecer()
        {
            IniciarServidor();
            File.WriteAllText(Bandeja, "");
            if (File.Exists(RutaBaseDatos))
                File.Delete(RutaBaseDatos);
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            DeviceInfo.Platform = DevicePlatform.Android;
        }

        /// <summary>
        /// Starts the app as the launcher does, after clearing what a new process would not hold.
        /// </summary>
        public static Page Lanzar()
        {
            EnUi(() =>
            {
                PopupNavigation.Instance.PopAllAsync(false);
                App.db = new Database();
                LoginPage.PrimeraCarga = false;
                Login.Personaid = null;
                Login.DatosUsuario = null;
                Login.Logged = false;
                Persona.InfoPersona = null;
                EditarPerfil.ListaPaises = null;
                InfoEditarPerfil.id = null;
                InfoEditarPerfil.text = null;
                InfoEditarPerfil.listaRadioButton.Clear();
                InfoEditarPerfil.yaSeGeneraronRadioButtons = false;
                Application.Current = null;
                return 0;
            });
            Launcher.Programa.IniciarAplicacion();
            Esperar(() => Application.Current?.MainPage != null);
            return EnUi(() => Application.Current.MainPage);
        }

        /// <summary>
        /// Stores the session row that a log-in leaves, then starts the app.
        /// </summary>
        public static CarnetDigitalPage LanzarConSesion(string personaid)
        {
            new Database(RutaBaseDatos).SaveAplicacion(new Aplicacion { Personaid = personaid });
            return (CarnetDigitalPage)Lanzar();
        }

        /// <summary>
        /// Logs in through the page that the launcher shows, and waits for the welcome slides.
        /// </summary>
        public static void IniciarSesion(LoginPage login, string usuario, string clave)
        {
            Escribir(Campo<Entry>(login, "txtUsuario"), usuario);
            Escribir(Campo<Entry>(login, "txtPassword"), clave);
            Pulsar(Boton(login, "Ingresar"));
        }

        /// <summary>
        /// The page at the root of a tab of the card page, after switching to that tab.
        /// </summary>
        public static T Pestana<T>(CarnetDigitalPage pestanas, int indice) where T : Page => EnUi(() =>
        {
            pestanas.CurrentPage = pestanas.Children[indice];
            return (T)((NavigationPage)pestanas.Children[indice]).RootPage;
        });

        public static T EnUi<T>(Func<T> accion)
        {
            Preparar();
            if (Looper.MyLooper() == Looper.MainLooper)
                return accion();
            var tarea = new TaskCompletionSource<T>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                try { tarea.SetResult(accion()); }
                catch (Exception ex) { tarea.SetException(ex); }
            });
            return tarea.Task.GetAwaiter().GetResult();
        }

        public static void EnUi(Action accion) => EnUi(() => { accion(); return 0; });

        public static void Esperar(Func<bool> condicion, int milisegundos = 15000)
        {
            var limite = DateTime.Now.AddMilliseconds(milisegundos);
            while (!EnUi(condicion))
            {
                if (DateTime.Now > limite)
                    throw new TimeoutException("La condición no se cumplió a tiempo.");
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Lets what the UI thread has queued run to its end.
        /// </summary>
        public static void Asentar()
        {
            Thread.Sleep(300);
            EnUi(() => 0);
        }

        public static T Campo<T>(object pagina, string nombre)
        {
            for (var tipo = pagina.GetType(); tipo != null; tipo = tipo.BaseType)
            {
                var campo = tipo.GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (campo != null)
                    return (T)campo.GetValue(pagina);
            }
            throw new MissingFieldException(pagina.GetType().Name, nombre);
        }

        public static void Pulsar(Button boton) => EnUi(() => ((IButtonController)boton).SendClicked());

        public static void Tocar(View vista, int toques = 1) => EnUi(() =>
        {
            foreach (var gesto in vista.GestureRecognizers.OfType<TapGestureRecognizer>().Where(g => g.NumberOfTapsRequired == toques))
                gesto.SendTapped(vista);
        });

        /// <summary>
        /// A swipe to that card: it moves the position, and the renderer the current item.
        /// </summary>
        public static void Deslizar(CarouselView carrusel, int posicion) => EnUi(() => carrusel.Position = posicion);

        /// <summary>
        /// A drag straight down by that much on the view that takes the pan gesture.
        /// </summary>
        public static void Arrastrar(Element raiz, double y) => EnUi(() =>
        {
            var vista = Buscar<View>(raiz, v => v.GestureRecognizers.OfType<PanGestureRecognizer>().Any());
            IPanGestureController pan = vista.GestureRecognizers.OfType<PanGestureRecognizer>().First();
            pan.SendPanStarted(vista, 1);
            pan.SendPan(vista, 0, y, 1);
            pan.SendPanCompleted(vista, 1);
        });

        public static void Escribir(InputView entrada, string texto) => EnUi(() => entrada.Text = texto);

        public static Page PaginaVisible => EnUi(() =>
        {
            var modales = Application.Current.MainPage.Navigation.ModalStack;
            return modales.Count > 0 ? modales[modales.Count - 1] : Application.Current.MainPage;
        });

        public static PopupPage PopupArriba => EnUi(() => PopupNavigation.Instance.PopupStack.LastOrDefault());

        public static T EsperarPopup<T>() where T : PopupPage
        {
            Esperar(() => PopupNavigation.Instance.PopupStack.LastOrDefault() is T);
            return (T)PopupArriba;
        }

        public static T Buscar<T>(Element raiz, Func<T, bool> condicion = null) where T : Element => EnUi(() =>
        {
            foreach (var hijo in ((IElementController)raiz).LogicalChildren)
            {
                if (hijo is T encontrado && (condicion == null || condicion(encontrado)))
                    return encontrado;
                var abajo = Buscar(hijo, condicion);
                if (abajo != null)
                    return abajo;
            }
            return null;
        });

        public static Button Boton(Element raiz, string texto) => Buscar<Button>(raiz, b => b.Text == texto);

        /// <summary>
        /// Title and text of the message popup on top of the popup stack.
        /// </summary>
        public static (string titulo, string mensaje) Mensaje()
        {
            var popup = EsperarPopup<carnetdigital.Popup.PopupSystemMessagge>();
            return EnUi(() => (Campo<Label>(popup, "lblTitulo").Text, Campo<Label>(popup, "lblMensaje").Text));
        }

        public static void EsperarMensaje(string titulo) =>
            Esperar(() => PopupArriba is carnetdigital.Popup.PopupSystemMessagge p && Campo<Label>(p, "lblTitulo").Text == titulo);

        public static JsonObject Almacen()
        {
            using var http = new HttpClient();
            return JsonNode.Parse(http.GetStringAsync(urlServidor + "/almacen").Result).AsObject();
        }

        /// <summary>
        /// The six-digit code in the last message of the outbox, and where it went.
        /// </summary>
        public static (string codigo, string destino) UltimoCodigo()
        {
            var linea = File.ReadAllLines(Bandeja).Last(l => l.Length > 0);
            var mensaje = JsonNode.Parse(linea);
            return (Regex.Match((string)mensaje["mensaje"], @"\d{6}").Value, (string)mensaje["destino"]);
        }

        public static void EscribirCodigo(object pagina, string codigo)
        {
            for (int i = 0; i < 6; i++)
                Escribir(Campo<Entry>(pagina, "entry" + (i + 1)), codigo[i].ToString());
        }
    }
}
