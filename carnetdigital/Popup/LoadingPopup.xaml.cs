/*
 * Shows a loading popup whose animation is chosen by platform and added to the stackCarga
 * container, then closes it when a LoginPage sends the "CLOSE" message through MessagingCenter.
 * Close and ClosePage both end in the same pop from PopupNavigation. The page content fades in
 * once the appearing animation ends and fades out before the disappearing animation starts.
 */
using System;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using carnetdigital.Views;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Xamarin.Essentials;
using Lottie.Forms;

namespace carnetdigital.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPopup : PopupPage
    {
        public LoadingPopup()
        {
            // This must run first, because stackCarga comes from the XAML and only exists after
            // it.
            InitializeComponent();
            // Android plays a Lottie JSON animation, while every other platform shows an animated
            // GIF in an Image.
            if(DeviceInfo.Platform == DevicePlatform.Android){
                AnimationView animationn = new AnimationView{
                    Animation = "CargaJson.json",
                    AutoPlay = true,
                    RepeatMode = RepeatMode.Infinite,
                    RepeatCount = 100,
                    WidthRequest = 50,
                    HeightRequest = 50,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                stackCarga.Children.Add(animationn);
            }else{
                Image img = new Image{
                    Source = "Carga.gif",
                    IsAnimationPlaying  =true,
                    WidthRequest = 50,
                    HeightRequest = 50,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
                stackCarga.Children.Add(img);
            }
            
            
            // Any LoginPage that sends "CLOSE" triggers the pop.
            MessagingCenter.Subscribe<LoginPage>(this, "CLOSE", sender =>
            {
                ClosePage();
            });
        }
        public void ClosePage()
        {
            // This pops the topmost popup with animation, and the task is not awaited, so the
            // caller continues at once.
            PopupNavigation.Instance.PopAsync(true);
        }
        protected override Task OnAppearingAnimationEndAsync()
        {
            // Returning the fade task makes the popup's animation sequence wait for the fade to
            // finish.
            return Content.FadeTo(1);
        }
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return Content.FadeTo(0);
        }
        public void Close()
        {
            ClosePage();
        }
    }
}
