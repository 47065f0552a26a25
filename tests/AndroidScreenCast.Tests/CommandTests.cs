/*
 * Checks that Command<T> passes the untyped ICommand parameter on to its delegates only when the
 * parameter has type T.
 */
using System.Collections.Generic;
using System.Windows.Input;
using AndroidScreenCast;
using Xunit;

namespace AndroidScreenCast.Tests
{
    public class CommandTests
    {
        [Fact]
        public void Execute_RunsTheActionOnlyForAParameterOfItsType()
        {
            var received = new List<int>();
            ICommand command = new Command<int>(received.Add);

            // The string "7" and null are not ints, so only the boxed 7 reaches the action.
            command.Execute(7);
            command.Execute("7");
            command.Execute(null);

            Assert.Equal(new[] { 7 }, received);
            // With no predicate, CanExecute accepts any parameter.
            Assert.True(command.CanExecute("anything"));
        }

        [Fact]
        public void CanExecute_HonoursCanExecute_AndRejectsOtherTypes()
        {
            ICommand command = new Command<string>(s => { }, s => s == "ok");

            Assert.True(command.CanExecute("ok"));
            Assert.False(command.CanExecute("no"));
            // A non-string parameter is rejected whatever the predicate says.
            Assert.False(command.CanExecute(5));
        }
    }
}
