using System;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    /// <summary>
    /// A type used to communicate the value and any errors that occured in a process.
    /// </summary>
    /// <typeparam name="T">The type of value that is returned.</typeparam>
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>> {
        private async Task<Outcome<T>> AwaitAction<TExtra1, TExtra2, TExtra3, TExtra4>(TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4, Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task> action, string context) {
            if(this._value is T val)
                await action(extra1, extra2, extra3, extra4, val);
            return this;
        }
    }
}
