using System;
using System.Reflection;
using System.Windows.Input;


namespace AndroidScreenCast
{
    /// <summary>
    /// An ICommand over an untyped action; without a canExecute it can always execute.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        // Nothing here changes what canExecute answers over time, so the event is never raised.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public Command(Action<object> execute)
            : this(execute, null)
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }

    /// <summary>
    /// Adapts a typed action to the untyped base command. Parameters of the wrong type are ignored
    /// rather than cast.
    /// </summary>
    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute)
            : base(o =>
            {
                if (IsValidParameter(o))
                {
                    execute((T)o);
                }
            })
        {
            // The lambda reads execute only when it is invoked, so this check still rejects null
            // before any use.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
        }

        public Command(Action<T> execute, Func<T, Boolean> canExecute)
            : base(
                o =>
                {
                    if (IsValidParameter(o))
                    {
                        execute((T)o);
                    }
                }, o => IsValidParameter(o) && canExecute((T)o))
        {
            if (execute == null) throw new ArgumentNullException("execute");
            if (canExecute == null) throw new ArgumentNullException("canExecute");
        }

        private static Boolean IsValidParameter(Object o)
        {
            // Verify that the parameter is valid. We allow null
            // values as long as T is a class or a Nullable<U>,
            // otherwise null can't be passed to the delegate.

            if (o != null)
            {
                // The parameter isn't null, so we check to see whether
                // it is of type T or of Nullable<T>.
                return o is T;
            }
            else
            {
                Type parameterType = typeof(T);

                // The parameter is null. Is T Nullable?
                if (Nullable.GetUnderlyingType(parameterType) != null)
                {
                    return true;
                }

                // Not a Nullable, if it is a value type then null is not valid.
                return !parameterType.GetTypeInfo().IsValueType;
            }
        }
    }
}
