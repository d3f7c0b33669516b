/*
 * Chains asynchronous steps: each Then overload awaits its function only when the stored value is
 * a T, and otherwise hands that value on as the result.
 */
using System;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        public async Task<Outcome<TOut>> Then<TOut>(Func<T, Task<TOut>> function)
        {
            // A null value fails the is T test, so the function is skipped.
            return this._value is T ? await function(this._value) : this._value;
        }

        /// <summary>
        /// Here the function returns an Outcome itself and gets the extra arguments ahead of the
        /// value.
        /// </summary>
        public async Task<Outcome<TOut>> Then<TOut, TExtra1, TExtra2, TExtra3>(Func<TExtra1, TExtra2, TExtra3, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3)
            => this._value is T ? await function(extra1, extra2, extra3, this._value) : this._value;

        public async Task<Outcome<TOut>> Then<TOut, TExtra1, TExtra2, TExtra3, TExtra4>(Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task<Outcome<TOut>>> function, TExtra1 extra1, TExtra2 extra2, TExtra3 extra3, TExtra4 extra4)
            => this._value is T ? await function(extra1, extra2, extra3, extra4, this._value) : this._value;
    }
}
