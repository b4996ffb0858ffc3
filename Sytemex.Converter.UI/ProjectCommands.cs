/*
 * Declares five routed UI commands for project list actions (add, delete, copy, paste and cut) as
 * public static read-only fields.
 */
using System;
using System.Windows.Input;
using Sytemex.Converter.UI.Properties;

namespace Sytemex.Converter.UI
{
    public class ProjectCommands
    {
        #region FIELDS

        public static readonly RoutedUICommand Add;
        public static readonly RoutedUICommand Delete;
        public static readonly RoutedUICommand Copy;
        public static readonly RoutedUICommand Paste;
        public static readonly RoutedUICommand Cut;

        #endregion //FIELDS

        #region CONSTRUCTORS

        /// <summary>
        /// The runtime runs this static constructor before any field is first read, so each command
        /// exists when first used. Each command gets its display text from the Resources class, its
        /// name from the string passed and ProjectCommands as its owner type.
        /// </summary>
        static ProjectCommands()
        {
            //  Инициализация команд

            #region Add

            Add = new RoutedUICommand(Resources.Add, "Add", typeof(ProjectCommands));

            #endregion //Add

            #region Delete

            Delete = new RoutedUICommand(Resources.Delete, "Delete", typeof(ProjectCommands));

            #endregion //Delete

            #region Copy

            Copy = new RoutedUICommand(Resources.Copy, "Copy", typeof(ProjectCommands));

            #endregion //Copy

            #region Paste

            Paste = new RoutedUICommand(Resources.Paste, "Paste", typeof(ProjectCommands));

            #endregion //Paste

            #region Cut

            Cut = new RoutedUICommand(Resources.Cut, "Cut", typeof(ProjectCommands));

            #endregion //Cut
        }

        #endregion //CONSTRUCTORS
    } //ProjectCommands
} //Sytemex.Converter.UI
