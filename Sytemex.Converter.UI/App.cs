/*
 * Builds the view model with a reference to this application, which applies the saved language,
 * then copies seven shared branding values, read in that language, into application resources
 * under keys ending in "Real", and initializes the view model. Exit disposes that same view model,
 * and finalization does when exit did not.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Sytemex.Converter.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public sealed partial class App
    {
        /// <summary>
        /// Assigned only in OnStartup, so it stays null until startup has run.
        /// </summary>
        private ViewModel.AppVM _appVM;

        protected override void OnStartup(StartupEventArgs e)
        {
            _appVM = new ViewModel.AppVM(this);

            //
            // Add simplified properties of resource images to force early loading 
            //   and to obtain non-updateable version for the purposes of faster work of the application.
            //
            Resources.Add("MainWindowIconReal", AudioVideoSharedResources.MainWindowIcon);
            Resources.Add("StartScreenImageReal", AudioVideoSharedResources.StartScreenImage);
            Resources.Add("MainWindowLogoReal", AudioVideoSharedResources.MainWindowLogo);
            Resources.Add("MainWindowProductNameReal", AudioVideoSharedResources.MainWindowProductName);
            Resources.Add("MainWindowProductVersionReal", AudioVideoSharedResources.MainWindowProductVersion);
            Resources.Add("VideoQualityTextReal", AudioVideoSharedResources.VideoQualityText);
            Resources.Add("OptionsProductNameReal", AudioVideoSharedResources.OptionsProductName);

            // Resources are added before the base call, so they are already present when Startup
            // event handlers run.
            base.OnStartup(e);

            // Initialization is a separate step that runs after the resources are in place.
            _appVM.InitializeSystem();
        }

        protected override void OnLoadCompleted(NavigationEventArgs e)
        {
            // Adds no behaviour and only forwards to the base class.
            base.OnLoadCompleted(e);
        }

        /// <summary>
        /// Performs actions when the application closes.
        /// </summary>
        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            // Disposal comes after base.OnExit, so Exit event handlers still see a live view
            // model.
            _appVM.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The 'App' destructor.
        /// Cleans the resources used by the 'App' class executable instances.
        /// </summary>
        ~App()
        {
            if (_appVM != null)
                _appVM.Dispose();
        }
    } // End of partial class App : Application
} // End of namespace Sytemex.Converter.UI
