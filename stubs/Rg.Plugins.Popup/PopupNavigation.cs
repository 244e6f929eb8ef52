// Stand-in for the Rg.Plugins.Popup package: the popup stack. Push sends Appearing and runs the
// page's appearing animation hooks; pop runs the disappearing hooks and removes the top page
// once the calling code has run on, as the plug-in's platform removal does.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        event EventHandler<PopupPage> Pushed;
        event EventHandler<PopupPage> Popped;
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PilaPopups();

        class PilaPopups : IPopupNavigation
        {
            readonly List<PopupPage> pila = new List<PopupPage>();

            public IReadOnlyList<PopupPage> PopupStack => pila.ToArray();
            public event EventHandler<PopupPage> Pushed;
            public event EventHandler<PopupPage> Popped;

            public async Task PushAsync(PopupPage page, bool animate = true)
            {
                lock (pila)
                    pila.Add(page);
                page.Parent = Application.Current?.MainPage;
                ((IPageController)page).SendAppearing();
                Pushed?.Invoke(this, page);
                if (animate)
                    await page.Aparecer();
            }

            public Task PopAsync(bool animate = true)
            {
                lock (pila)
                {
                    if (pila.Count == 0)
                        throw new IndexOutOfRangeException("No Page in PopupStack");
                    return Quitar(pila[pila.Count - 1], animate);
                }
            }

            async Task Quitar(PopupPage page, bool animate)
            {
                // As on a phone, the page leaves the screen after the caller's code has run on.
                await Task.Yield();
                if (animate)
                    await page.Desaparecer();
                lock (pila)
                    pila.Remove(page);
                ((IPageController)page).SendDisappearing();
                page.Parent = null;
                Popped?.Invoke(this, page);
            }

            public async Task PopAllAsync(bool animate = true)
            {
                while (PopupStack.Count > 0)
                    await PopAsync(animate);
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    using Rg.Plugins.Popup.Services;

    public static class NavigationExtensions
    {
        public static Task PopAllPopupAsync(this INavigation navigation, bool animate = true) =>
            PopupNavigation.Instance.PopAllAsync(animate);
    }
}
