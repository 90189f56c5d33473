/*
 * An ICommand that is always executable and passes each Execute parameter to OnExecuting
 * subscribers; CanExecuteChanged discards handlers because availability never changes.
 */
using System;
using System.Windows.Input;

namespace Jalrovik.CSharp.Common.Helpers
{
    public class CommandStub : ICommand
    {
        public delegate void ExecutingEventHandler(object parameter);
        public event ExecutingEventHandler OnExecuting;
        public bool CanExecute(object parameter) { return true; }
        /// <summary>
        /// With no subscribers, Execute does nothing.
        /// </summary>
        public void Execute(object parameter) { if (OnExecuting != null) OnExecuting(parameter); }
        public event EventHandler CanExecuteChanged { add { } remove { } }
    }
}
