/*
 * Declares five routed UI commands for window actions (close, minimize, maximize, open settings
 * and link to site) as public static read-only fields.
 */
using System;
using System.Windows.Input;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI
{
    public class WindowCommands
    {
        #region FIELDS

        public static readonly RoutedUICommand Close;
        public static readonly RoutedUICommand Minimize;
        public static readonly RoutedUICommand Maximize;
        public static readonly RoutedUICommand OpenSettings;
        public static readonly RoutedUICommand LinkToSite;
        
        #endregion //FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// The runtime runs this static constructor before any field is first read, so each command
        /// exists when first used. Each command takes its text from the Resources class, its name
        /// from the string passed and WindowCommands as its owner type.
        /// </summary>
        static WindowCommands()
        {

            //  Инициализация команд

            #region Close

            Close = new RoutedUICommand(Resources.Close, "Close", typeof(WindowCommands));

            #endregion

            #region Minimize

            Minimize = new RoutedUICommand(Resources.Minimize, "Minimize", typeof(WindowCommands));

            #endregion

            #region Maximize

            Maximize = new RoutedUICommand(Resources.Maximize, "Maximize", typeof(WindowCommands));

            #endregion

            #region OpenSettings

            OpenSettings = new RoutedUICommand(Resources.Settings, "OpenSettings", typeof(WindowCommands));

            #endregion

            #region LinkToSite

            LinkToSite = new RoutedUICommand(Resources.LinkToSite, "LinkToSite", typeof(WindowCommands));

            #endregion

        }

        #endregion //CONSTRUCTORS
    }
}
