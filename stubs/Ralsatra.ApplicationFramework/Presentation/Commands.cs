// Stand-in for the framework's commands: a command of a view model with execute and can-execute
// delegates, its empty argument, and the application-wide commands the host offers.
using System;
using System.Windows.Input;
using Ralsatra.ApplicationFramework.Presentation.MVVM;

namespace Ralsatra.ApplicationFramework.Presentation.Commands
{
    /// <summary>The argument of commands that take none.</summary>
    public sealed class EmptyCommandArgument
    {
        public static readonly EmptyCommandArgument Empty = new EmptyCommandArgument();

        private EmptyCommandArgument()
        {
        }
    }

    /// <summary>
    /// A command of a view model (its owner). It can execute while its delegate allows it and
    /// its owner is valid; Execute runs the delegate only then.
    /// </summary>
    public class RalsatraCommand : ICommand
    {
        private readonly ViewModelBase owner;
        private readonly Action<EmptyCommandArgument> execute;
        private readonly Func<EmptyCommandArgument, bool> canExecute;

        public RalsatraCommand(ViewModelBase owner, Action<EmptyCommandArgument> execute, Func<EmptyCommandArgument, bool> canExecute)
        {
            this.owner = owner;
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return owner.IsValid() && canExecute(Argument(parameter));
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute(Argument(parameter));
            }
        }

        /// <summary>Tells the bound controls to ask CanExecute again.</summary>
        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        private static EmptyCommandArgument Argument(object parameter)
        {
            return parameter as EmptyCommandArgument ?? EmptyCommandArgument.Empty;
        }
    }

    /// <summary>The commands of the application itself; the host implements them.</summary>
    public interface IApplicationCommands
    {
        /// <summary>Shows the log-on screen.</summary>
        ICommand LogOnCommand { get; }
    }
}
