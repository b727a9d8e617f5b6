/*
 * Builds the MAUI application. It first gives the user-dialog library a way to find the current
 * Android activity. It then configures the builder with DevExpress, the Community Toolkit, app
 * services, view models, views and fonts, adds the dialog instance to the container, and starts
 * App Center analytics and crash reporting. The three Register extension methods each add
 * singletons to the builder's service collection and return the same builder, so they can be
 * chained in one fluent call. Every registration happens before Build, which creates the container
 * that pages and view models are resolved from.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.Logging;
using Acr.UserDialogs;
using Microsoft.Maui.LifecycleEvents;
using DevExpress.Maui;
using VelroDex.Droid;
using VelroDex.Controls;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

namespace VelroDex
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            // 1. Inicializar UserDialogs
            // Nota: Usamos una expresión lambda fuerte para Xamarin.Android.App.Activity
            UserDialogs.Init(() =>
            {
                // Passing a function instead of an activity lets the current activity be looked up
                // when it is needed, rather than once at startup.
                return Platform.CurrentActivity;
            });

            // The dialog setup runs before the builder exists, so UserDialogs.Instance is already
            // available when it is added to the services below.
            var builder = MauiApp.CreateBuilder();

            // Configuración estándar
            builder
                .UseMauiApp<App>()
                   .UseDevExpress()
                .UseMauiCommunityToolkit()
                .RegisterAppServices()
                .RegisterViewModels()
                .RegisterViews()
                .ConfigureFonts(fonts =>
                {
                    fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
                    fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
                    fonts.AddFont("fa-solid-900.ttf", "FontAwesome");
                });

            // 2. Registrar UserDialogs como Singleton en el contenedor de inyección de dependencias
            builder.Services.AddSingleton(UserDialogs.Instance);

            // 3. Configurar App Center
            AppCenter.Start($"android=YOUR_ANDROID_APP_SECRET;" +
                "ios=YOUR_IOS_APP_SECRET;",
                   typeof(Analytics), typeof(Crashes));

            // Build creates the container from the service collection, so any registration added
            // after this point would not be resolved.
            return builder.Build();
        }

        /// <summary>
        /// Each view model is a singleton, so a page gets the same instance every time and any
        /// state it holds lasts for the life of the app.
        /// </summary>
        public static MauiAppBuilder RegisterViewModels(this MauiAppBuilder mauiAppBuilder)
        {
            mauiAppBuilder.Services.AddSingleton<ViewModels.MainTabPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.CylindersOverviewViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.CylinderUsageHistoryViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.DebugPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.DetailsInfoPopupViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.ExpCylindersPageViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.OverviewDetailsViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.RenameCylinderViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.SettingsGeneralViewModel>();
            mauiAppBuilder.Services.AddSingleton<ViewModels.SupportPageViewModel>();
            return mauiAppBuilder;
        }
        /// <summary>
        /// Consumers depend on the interfaces, so switching an implementation only means changing
        /// the second type argument here.
        /// </summary>
        public static MauiAppBuilder RegisterAppServices(this MauiAppBuilder mauiAppBuilder)
        {
            mauiAppBuilder.Services.AddSingleton<Interfaces.INavigationService, Services.MauiNavigationService>();
            // One database connection object is shared by every consumer of IDataBase.
            mauiAppBuilder.Services.AddSingleton<Interfaces.IDataBase, SQLite.LiteConnection.Connection>(); // Registro de la base de datos SQLite
            mauiAppBuilder.Services.AddSingleton<Interfaces.ILocalize, Localize>();
            mauiAppBuilder.Services.AddSingleton<Interfaces.IIntegraService, Services.MockIntegraService>();
            return mauiAppBuilder;
        }

        /// <summary>
        /// Pages and popups are singletons as well, so each resolution from the container returns
        /// the same page object and its view model.
        /// </summary>
        public static MauiAppBuilder RegisterViews(this MauiAppBuilder mauiAppBuilder)
        {
            mauiAppBuilder.Services.AddSingleton<Views.MainTabPage>();
            mauiAppBuilder.Services.AddSingleton<Views.CylindersOverview>();
            mauiAppBuilder.Services.AddSingleton<Views.CylinderUsageHistory>();
            mauiAppBuilder.Services.AddSingleton<Views.DebugPage>();
            mauiAppBuilder.Services.AddSingleton<PopupViews.DetailsInfoPopup>();
            mauiAppBuilder.Services.AddSingleton<Views.ExpCylindersPage>();
            mauiAppBuilder.Services.AddSingleton<PopupViews.OverviewDetails>();
            mauiAppBuilder.Services.AddSingleton<Views.RenameCylinder>();
            mauiAppBuilder.Services.AddSingleton<Views.SettingsGeneral>();
            mauiAppBuilder.Services.AddSingleton<Views.SupportPage>();
            return mauiAppBuilder;
        }
    }
}
