// Stand-in for the interaction types of Visual Studio's WPF designer, which is not served: the
// context menu that the designer shows for the selected control, its groups and its actions.
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Microsoft.Windows.Design.Interaction
{
    public abstract class MenuBase
    {
        public string Name { get; protected set; }
        public string DisplayName { get; protected set; }
    }

    public class MenuGroup : MenuBase
    {
        public MenuGroup(string groupName, string displayName)
        {
            Name = groupName;
            DisplayName = displayName;
        }

        public Collection<MenuBase> Items { get; } = new Collection<MenuBase>();
    }

    public class MenuActionEventArgs : EventArgs
    {
    }

    public class MenuAction : MenuBase
    {
        public MenuAction(string displayName)
        {
            Name = DisplayName = displayName;
            Command = new ActionCommand(this);
        }

        public event EventHandler<MenuActionEventArgs> Execute;

        /// <summary>
        /// What the designer runs when the user chooses the action: it raises Execute.
        /// </summary>
        public ICommand Command { get; }

        class ActionCommand : ICommand
        {
            readonly MenuAction action;

            public ActionCommand(MenuAction action)
            {
                this.action = action;
            }

            public event EventHandler CanExecuteChanged { add { } remove { } }

            public bool CanExecute(object parameter)
            {
                return true;
            }

            public void Execute(object parameter)
            {
                if (action.Execute != null)
                    action.Execute(action, new MenuActionEventArgs());
            }
        }
    }

    /// <summary>
    /// The context menu that the designer shows when the control is the primary selection.
    /// </summary>
    public class PrimarySelectionContextMenuProvider
    {
        public Collection<MenuBase> Items { get; } = new Collection<MenuBase>();
    }
}
