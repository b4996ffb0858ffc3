/*
 * Supplies the command objects the view models bind to. RelayCommand wraps delegates as an
 * ICommand, and CommandHolder caches one command per property name, which SymbolHelpers reads from
 * a lambda. As a result, a command property returns the same object on every read.
 */
using System;
using Sytemex.Converter.UI.Utils;
using System.Diagnostics;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using Sytemex.Converter.UI.Model;
using System.Windows;
using System.Linq.Expressions;

namespace Sytemex.Converter.UI.ViewModel
{
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;

        #endregion

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        [System.Diagnostics.DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command can always execute.
            return _canExecute == null ? true : _canExecute(parameter);
        }

        /// <summary>
        /// Tied to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own input
        /// and focus changes rather than on a call from this class.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        #endregion
    }

    public class CommandHolder
    {
        private Dictionary<string, ICommand> _commands = new Dictionary<string, ICommand>();

        public ICommand GetOrCreateCommand<T>(Expression<Func<T>> commandNameExpression, Action executeCommandAction)
        {
            // Routes to the four-argument form with a predicate that always returns true.
            return GetOrCreateCommand(commandNameExpression, executeCommandAction, () => true);
        }

        public ICommand GetOrCreateCommand<T>(Expression<Func<T>> commandNameExpression, Action<object> executeCommandAction)
        {
            var key = SymbolHelpers.GetPropertyName(commandNameExpression);

            // The first registration for a name wins: later calls with the same name return the
            // cached command and ignore the action passed in.
            if (!_commands.ContainsKey(key))
            {
                var command = new RelayCommand(executeCommandAction);
                _commands.Add(key, command);
            }

            return _commands[key];
        }

        public ICommand GetOrCreateCommand<T>(Expression<Func<T>> commandNameExpression, Action executeCommandAction, Func<bool> canExecutePredicate)
        {
            // Adapts parameterless delegates by ignoring the command parameter.
            return GetOrCreateCommand(commandNameExpression, parameter => executeCommandAction(), parameter => canExecutePredicate());
        }

        public ICommand GetOrCreateCommand<T>(Expression<Func<T>> commandNameExpression, Action<object> executeCommandAction, Func<object, bool> canExecutePredicate)
        {
            var key = SymbolHelpers.GetPropertyName(commandNameExpression);

            if (!_commands.ContainsKey(key))
            {
                var command = new RelayCommand(executeCommandAction, canExecutePredicate);
                _commands.Add(key, command);
            }

            return _commands[key];
        }
    }

    public static class SymbolHelpers
    {
        public static string GetPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            // Expects a plain member access such as () => StopConvertCommand, which yields
            // "StopConvertCommand". Any other body makes this cast return null, and the next line
            // then throws.
            var memberExpression = propertyExpression.Body as System.Linq.Expressions.MemberExpression;
            return memberExpression.Member.Name;
        }
    }
}
