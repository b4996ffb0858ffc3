/*
 * Base for view models: raises PropertyChanged for a named property, reports no validation errors
 * by default, and creates one CommandHolder per instance on the first read of Commands.
 */
using System.ComponentModel;
using System;
using System.Runtime.CompilerServices;

namespace Sytemex.Converter.UI.ViewModel
{
    public class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        private CommandHolder _commands;

        public CommandHolder Commands
        {
            get
            {
                return _commands ?? (_commands = new CommandHolder());
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {

            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// An empty string means no error; subclasses override this and the indexer to add
        /// validation.
        /// </summary>
        public virtual string Error
        {
            get { return string.Empty; }
        }

        public virtual string this[string columnName]
        {
            get { return string.Empty; }
        }
    }
}
