// Stand-in for Xamarin.Forms.Platform.Android (the Android renderers; no Android workload here):
// Forms.Init gives Xamarin.Forms its platform services on the main looper, and LoadApplication
// keeps the pages' lifecycle as the renderers do. It draws nothing: it prints each page shown.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// This stub ignores the activity and bundle, while the Android platform keeps the activity
        /// as the app's context.
        /// </summary>
        public static void Init(Context activity, Bundle bundle)
        {
            if (IsInitialized)
                return;
            Device.PlatformServices = new ServiciosAndroid();
            // This stub always sets the Phone idiom. The Android platform chooses Tablet or Phone
            // from the screen's smallest width.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, RecursosSistema>();
            IsInitialized = true;
        }

        class RecursosSistema : ISystemResourcesProvider
        {
            /// <summary>
            /// This stub returns an empty dictionary, so Device.Styles keys resolve to nothing. The
            /// Android platform fills them with its text styles.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        class ServiciosAndroid : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired => Looper.MyLooper() != Looper.MainLooper;
            /// <summary>
            /// This stub always returns Light, while the Android platform follows the device's
            /// night mode.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action) => new Handler(Looper.MainLooper).Post(action);
            public Ticker CreateTicker() => new TickerAndroid();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                var sb = new StringBuilder();
                foreach (var b in MD5.HashData(Encoding.UTF8.GetBytes(input)))
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Title: return 24;
                    case NamedSize.Header: return 96;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri, cancellationToken);
            public IIsolatedStorageFile GetUserStoreForApplication() => new AlmacenAplicacion();
            /// <summary>
            /// This stub only prints the address, while the Android platform opens it with a view
            /// intent.
            /// </summary>
            public void OpenUriAction(Uri uri) => Console.WriteLine("Abriendo: " + uri);
            public void QuitApplication() => Looper.MainLooper.Quit();
            /// <summary>
            /// This stub always returns a zero size, while the Android platform measures the native
            /// view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => BeginInvokeOnMainThread(() =>
                {
                    if (callback())
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else
                        timer.Dispose();
                }), null, interval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// The app's private storage (Forms keeps its image cache there), under the temporary
        /// folder.
        /// </summary>
        class AlmacenAplicacion : IIsolatedStorageFile
        {
            static readonly string raiz = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "carnetdigital-almacen")).FullName;
            static string Ruta(string ruta) => Path.Combine(raiz, ruta);

            public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Ruta(path)));
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Ruta(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Ruta(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(Ruta(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Ruta(path), mode, access));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Ruta(path), mode, access, share));
        }

        class TickerAndroid : Ticker
        {
            Timer timer;

            /// <summary>
            /// A thread-pool timer posts a signal to the main looper about every 16 ms. The Android
            /// platform drives its ticker from a ValueAnimator instead.
            /// </summary>
            protected override void EnableTimer() =>
                timer = new Timer(_ => new Handler(Looper.MainLooper).Post(() => SendSignals()), null, 0, 16);

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        protected void LoadApplication(Application application)
        {
            var plataforma = new Plataforma(application);
            application.PageAppearing += (s, pagina) =>
            {
                if (!(pagina is NavigationPage))
                    Console.WriteLine("Página: " + pagina.GetType().Name);
                RendererCarrusel.Enlazar(pagina);
            };
            application.SendStart();
            plataforma.MostrarRaiz();
        }
    }

    /// <summary>
    /// What the CarouselView renderer does for the current item of each carousel of a page shown:
    /// it takes the item at Position when first shown with items, when ItemsSource changes and
    /// each time Position changes, by a swipe or by code.
    /// </summary>
    static class RendererCarrusel
    {
        static readonly ConditionalWeakTable<CarouselView, object> enlazados = new ConditionalWeakTable<CarouselView, object>();

        public static void Enlazar(Element elemento)
        {
            if (elemento is CarouselView carrusel && enlazados.TryAdd(carrusel, null))
            {
                carrusel.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == nameof(CarouselView.Position) || e.PropertyName == nameof(ItemsView.ItemsSource))
                        ItemActual(carrusel);
                };
                ItemActual(carrusel);
            }
            // Each page inside (a tab, a navigation root) is rendered when it appears itself.
            foreach (var hijo in ((IElementController)elemento).LogicalChildren.Where(h => !(h is Page)))
                Enlazar(hijo);
        }

        static void ItemActual(CarouselView carrusel)
        {
            var items = carrusel.ItemsSource?.Cast<object>().ToList();
            if (items != null && carrusel.Position >= 0 && carrusel.Position < items.Count)
                carrusel.CurrentItem = items[carrusel.Position];
        }
    }

    /// <summary>
    /// What the renderers do for the page lifecycle: the main page, its current tab and the modal
    /// pages receive Appearing and Disappearing as they are shown and hidden.
    /// </summary>
    class Plataforma : INavigation
    {
        readonly Application app;
        readonly List<Page> modales = new List<Page>();
        Page raiz;
        Page pestana;

        public Plataforma(Application app)
        {
            this.app = app;
            app.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    MostrarRaiz();
            };
        }

        Page Visible => modales.Count > 0 ? modales[modales.Count - 1] : raiz;

        public void MostrarRaiz()
        {
            var anterior = Visible;
            if (raiz is TabbedPage viejas)
                viejas.CurrentPageChanged -= PestanaCambiada;
            modales.Clear();
            raiz = app.MainPage;
            if (anterior != null && anterior != raiz)
                ((IPageController)anterior).SendDisappearing();
            if (raiz == null)
                return;
            ((NavigationProxy)raiz.Navigation).Inner = this;
            if (raiz is TabbedPage pestanas)
            {
                pestana = pestanas.CurrentPage;
                pestanas.CurrentPageChanged += PestanaCambiada;
            }
            ((IPageController)raiz).SendAppearing();
        }

        void PestanaCambiada(object sender, EventArgs e)
        {
            var pestanas = (TabbedPage)sender;
            if (pestanas != app.MainPage)
                return;
            if (pestana != null)
                ((IPageController)pestana).SendDisappearing();
            pestana = pestanas.CurrentPage;
            if (modales.Count == 0)
                ((IPageController)pestana).SendAppearing();
        }

        public IReadOnlyList<Page> ModalStack => modales.ToArray();
        public IReadOnlyList<Page> NavigationStack => new Page[0];

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        /// <summary>
        /// This stub ignores the animated flag and returns a completed task at once, while the
        /// Android platform animates the push.
        /// </summary>
        public Task PushModalAsync(Page page, bool animated)
        {
            ((IPageController)Visible).SendDisappearing();
            modales.Add(page);
            page.Parent = app;
            ((NavigationProxy)page.Navigation).Inner = this;
            ((IPageController)page).SendAppearing();
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            if (modales.Count == 0)
                return Task.FromResult<Page>(null);
            var page = modales[modales.Count - 1];
            modales.RemoveAt(modales.Count - 1);
            ((IPageController)page).SendDisappearing();
            page.Parent = null;
            ((IPageController)Visible).SendAppearing();
            return Task.FromResult(page);
        }

        public Task PushAsync(Page page) => throw new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");
        public Task PushAsync(Page page, bool animated) => PushAsync(page);
        public Task<Page> PopAsync() => throw new InvalidOperationException("PopAsync is not supported globally on Android, please use a NavigationPage.");
        public Task<Page> PopAsync(bool animated) => PopAsync();
        public Task PopToRootAsync() => PopAsync();
        public Task PopToRootAsync(bool animated) => PopAsync();
        public void InsertPageBefore(Page page, Page before) => throw new InvalidOperationException();
        public void RemovePage(Page page) => throw new InvalidOperationException();
    }
}
