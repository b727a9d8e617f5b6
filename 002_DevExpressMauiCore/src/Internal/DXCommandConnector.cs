using System;
using System.Windows.Input;
namespace DevExpress.Maui.Core.Internal {
	/// <summary>
	/// Holds a command and its parameter, and reports each change of the command, of the
	/// parameter or of the command's executability through canExecuteChanged.
	/// </summary>
	public class DXCommandConnector {
		readonly Action canExecuteChanged;
		ICommand command;
		object commandParameter;
		public DXCommandConnector(Action canExecuteChanged) {
			this.canExecuteChanged = canExecuteChanged;
		}
		public ICommand Command {
			get { return command; }
			set {
				if(command == value)
					return;
				if(command != null)
					command.CanExecuteChanged -= OnCanExecuteChanged;
				command = value;
				if(command != null)
					command.CanExecuteChanged += OnCanExecuteChanged;
				canExecuteChanged();
			}
		}
		public object CommandParameter { get { return commandParameter; } set { SetPropertyHelper.Set(ref commandParameter, value, canExecuteChanged); } }
		/// <summary>
		/// True without a command.
		/// </summary>
		public bool CanExecute => command?.CanExecute(commandParameter) ?? true;
		/// <summary>
		/// Runs the command with CommandParameter, or with parameter when CommandParameter is
		/// null; with checkCanExecute it runs only if the command can execute with that value.
		/// </summary>
		public void Execute(object parameter, bool checkCanExecute) {
			parameter = commandParameter ?? parameter;
			if(command == null || checkCanExecute && !command.CanExecute(parameter))
				return;
			command.Execute(parameter);
		}
		void OnCanExecuteChanged(object sender, EventArgs e) {
			canExecuteChanged();
		}
	}
}
