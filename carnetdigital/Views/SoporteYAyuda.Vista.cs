/*
 * Builds the support and help page in code: a header with a back button and title, then a
 * scrollable grid. The grid holds a support blurb, a looping image carousel whose items are bound
 * to the binding context's Images, and a horizontal indicator row. Below those come a chat button
 * and nine frequently asked questions. Each question is a FrameView whose content stacks answer
 * labels made by the static label factories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Shapes;
using Xamarin.Forms.Xaml;

namespace carnetdigital.Views
{
    public partial class SoporteYAyuda : ContentPage
    {
        private CarouselView carouselView;
        /// <summary>
        /// Created empty here and placed in row 2, under the carousel.
        /// </summary>
        private StackLayout IndicatorContainer;

        private static readonly Color DarkText = Color.FromRgb(36, 36, 33);

        private void InitializeComponent()
        {
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);

            var header = new Grid();
            header.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(10) });
            header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var backButton = new ImageButton
            {
                Source = "Back",
                BackgroundColor = Color.Transparent,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start,
                Padding = new Thickness(10),
                InputTransparent = false
            };
            backButton.Clicked += OnBackButtonClicked;
            Grid.SetColumn(backButton, 1);
            Grid.SetRow(backButton, 0);
            header.Children.Add(backButton);

            var titleLabel = CreateLabel("Soporte y ayuda", "Nunito-Bold", 20, DarkText);
            titleLabel.Margin = new Thickness(50, 0, 0, 0);
            titleLabel.Padding = new Thickness(10);
            Grid.SetColumn(titleLabel, 1);
            Grid.SetRow(titleLabel, 0);
            header.Children.Add(titleLabel);

            var contentGrid = new Grid();
            for (int row = 0; row < 7; row++)
            {
                contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var supportSection = new StackLayout { Margin = new Thickness(30, 0, 30, 0) };
            var supportTitle = CreateLabel("Soporte personalizado", "Nunito-Bold", 19, DarkText);
            supportTitle.Margin = new Thickness(0);
            supportSection.Children.Add(supportTitle);
            supportSection.Children.Add(CreateLabel("Encuentra el apoyo a soluciones puntuales junto a un equipo de especialistas.", "Nunito-Regular", 16, DarkText));
            Grid.SetRow(supportSection, 0);
            contentGrid.Children.Add(supportSection);

            carouselView = new CarouselView
            {
                HeightRequest = 120,
                Loop = true,
                StyleId = "carouselView"
            };
            carouselView.CurrentItemChanged += carouselView_CurrentItemChanged;
            carouselView.SetBinding(ItemsView.ItemsSourceProperty, "Images");
            carouselView.ItemTemplate = CreateItemTemplate();

            var carouselFrame = new Frame
            {
                Padding = new Thickness(0),
                Margin = new Thickness(30, 10, 30, 0),
                CornerRadius = 8,
                BackgroundColor = Color.Transparent,
                HasShadow = false,
                Content = carouselView
            };
            Grid.SetRow(carouselFrame, 1);
            contentGrid.Children.Add(carouselFrame);

            IndicatorContainer = new StackLayout
            {
                Margin = new Thickness(36, 0, 36, 0),
                Orientation = StackOrientation.Horizontal,
                StyleId = "IndicatorContainer"
            };
            var indicatorSection = new StackLayout { Margin = new Thickness(0, 10, 0, 0) };
            indicatorSection.Children.Add(IndicatorContainer);
            Grid.SetRow(indicatorSection, 2);
            contentGrid.Children.Add(indicatorSection);

            var chatButton = new Button
            {
                ImageSource = "wpp",
                BackgroundColor = Color.FromRgb(64, 194, 78),
                Text = "Chatear con un asesor",
                FontFamily = "Nunito-Bold",
                TextColor = Color.White,
                FontSize = 16
            };
            chatButton.Clicked += Button_Clicked;
            var chatFrame = new Frame
            {
                HasShadow = false,
                Padding = new Thickness(0),
                CornerRadius = 8,
                Content = chatButton
            };
            var chatSection = new StackLayout { Margin = new Thickness(30, 10, 130, 0) };
            chatSection.Children.Add(chatFrame);
            Grid.SetRow(chatSection, 3);
            contentGrid.Children.Add(chatSection);

            var faqSection = new StackLayout { Margin = new Thickness(30, 20, 30, 15) };
            faqSection.Children.Add(CreateLabel("Preguntas frecuentes", "Nunito-Bold", 19, DarkText));
            faqSection.Children.Add(CreateLabel("Identifica tus dudas y descubre como resolverlas de manera practica.", "Nunito-Regular", 16, DarkText));
            Grid.SetRow(faqSection, 4);
            contentGrid.Children.Add(faqSection);

            var questionsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(0),
                RowSpacing = 20
            };
            for (int row = 0; row < 9; row++)
            {
                questionsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            questionsGrid.Children.Add(CreateQuestion(0, "¿Cómo fijar un pase como favorito?",
                CreateAnswer("Si cuentas con más de un pase, podrás elegir uno de ellos realizando los siguientes paso estando en la pantalla de inicio:"),
                CreateFormattedAnswer("1. Desde el inicio, selecciona la opción", " Fijar un nuevo pase."),
                CreateAnswer("2. Desliza desde la izquierda los pases disponibles."),
                CreateFormattedAnswer("3. Una vez hayas elegido uno, presiona en", " Seleccionar como pase principal."),
                CreateAnswer(" Finalmente, te aparecerá una notificación que tu pase ha sido fijado con éxito, y lo podrás observar en la pantalla de inicio.")));

            questionsGrid.Children.Add(CreateQuestion(1, "¿Qué hacer si la información está errada?",
                CreateAnswer("1. Puedes comunicarte con un asesor mediante los canales de atención disponibles."),
                CreateAnswer("2. Dirigirte a las oficinas de secretaria general, ubicadas en el edificio administrativo, segundo piso. ")));

            questionsGrid.Children.Add(CreateQuestion(2, "Mi pase no aparece ¿Qué hago?",
                CreateAnswer("Si tu pase no aparece, ten en cuenta unos los siguientes puntos: "),
                CreateAnswer("- Verifica que la aplicación este a actualizada. ", true),
                CreateAnswer("- Vuelve a instalar la aplicación para restablecer el servicio.  ", true),
                CreateAnswer("- Puede que exista un fallo entre la aplicación y el servidor.  ", true),
                CreateAnswer("En caso de que el problema persista, ponte en contacto con el equipo de soporte para brindar una ayuda personalizada.  ")));

            questionsGrid.Children.Add(CreateQuestion(3, "¿Puedo usar tres pases a la vez?",
                CreateAnswer("No, debes fijar un pase vigente de preferencia para identificarte. ")));

            questionsGrid.Children.Add(CreateQuestion(4, "¿Qué es MiPase? ",
                CreateAnswer("MiPase es una app que nos permite identificarnos en la institución y tener acceso a las instalaciones y servicios que requieran una verificación de identidad digital.  ")));

            questionsGrid.Children.Add(CreateQuestion(5, "¿Puedo prestar MiPase? ",
                CreateAnswer("No, tu pase es personal e intransferible de acuerdo a las políticas de uso, para mayor información puede consultar los términos y condiciones. ")));

            questionsGrid.Children.Add(CreateQuestion(6, "¿Quiénes pueden tener acceder a la aplicación MiPase? ",
                CreateAnswer("Toda persona que esté o haya estado vinculado con el Instituto Modelo, ya sea, estudiantes, docentes, administrativos o egresados.  ")));

            questionsGrid.Children.Add(CreateQuestion(7, "¿Qué pasa si olvido MiPase?  ",
                CreateAnswer("Contamos con otros mecanismos para verificar tu identidad a través de: "),
                CreateAnswer("- Tu número de identificación. ", true),
                CreateAnswer("- Tu Código estudiante. ", true),
                CreateAnswer("- Tu volante de pago. ", true)));

            questionsGrid.Children.Add(CreateQuestion(8, "¿Qué sucede con MiPase si cambio de celular? ",
                CreateAnswer("Puedes descargar la aplicación MiPase en cualquier dispositivo Android, para acceder desde un dispositivo iOS ingresa a ÉPICA con tu navegador web.  ")));

            var questionsSection = new StackLayout { Margin = new Thickness(30, 0, 30, 10) };
            questionsSection.Children.Add(questionsGrid);
            Grid.SetRow(questionsSection, 5);
            contentGrid.Children.Add(questionsSection);

            var scrollContent = new StackLayout();
            scrollContent.Children.Add(contentGrid);

            var root = new StackLayout();
            root.Children.Add(header);
            root.Children.Add(new ScrollView { Content = scrollContent });

            Content = root;
        }

        private static Label CreateLabel(string text, string fontFamily, double fontSize, Color textColor)
        {
            return new Label
            {
                Text = text,
                FontFamily = fontFamily,
                FontSize = fontSize,
                TextColor = textColor
            };
        }

        private static Label CreateAnswer(string text, bool indented = false)
        {
            var label = CreateLabel(text, "Nunito-Regular", 12, Color.Black);
            if (indented)
            {
                label.Margin = new Thickness(15, 0, 0, 0);
            }
            return label;
        }

        /// <summary>
        /// Each span sets its own font, so only the trailing text is bold while the lead text stays
        /// regular.
        /// </summary>
        private static Label CreateFormattedAnswer(string regularText, string boldText)
        {
            return new Label
            {
                TextColor = Color.Black,
                FontFamily = "Nunito-Regular",
                FontSize = 12,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { FontFamily = "Nunito-Regular", FontSize = 12, Text = regularText, TextColor = Color.Black },
                        new Span { FontFamily = "Nunito-Bold", FontSize = 12, Text = boldText, TextColor = Color.Black }
                    }
                }
            };
        }

        /// <summary>
        /// Adds the answer views in argument order and puts the frame in the given row of the
        /// questions grid. With no answers, the frame gets an empty stack.
        /// </summary>
        private static FrameView CreateQuestion(int row, string question, params View[] answer)
        {
            var content = new StackLayout();
            foreach (var view in answer)
            {
                content.Children.Add(view);
            }

            var frameView = new FrameView { Text = question };
            Grid.SetRow(frameView, row);
            frameView.ContainerContent = content;
            return frameView;
        }
    }
}
