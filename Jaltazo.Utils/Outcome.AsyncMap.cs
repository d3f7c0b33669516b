/*
 * Adds asynchronous Map overloads that await a function on the held success value, passing three
 * or four extra arguments ahead of it, plus an asynchronous Match that calls its error handler
 * only when no success value is held.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Jaltazo.Utils
{
    public readonly partial struct Outcome<T> : IEquatable<Outcome<T>>
    {
        public async Task<Outcome<TOut>> Map<TExtra1, TExtra2, TExtra3, TOut>(
            Func<TExtra1, TExtra2, TExtra3, T, Task<TOut>> function,
            TExtra1 extra1,
            TExtra2 extra2,
            TExtra3 extra3)
        {
            // A null stored value fails the pattern test, so it takes the pass-through branch and
            // the function is never called.
            return _value is T
                ? await function(extra1, extra2, extra3, _value)
                : _value;
        }

        public async Task<Outcome<TOut>> Map<TExtra1, TExtra2, TExtra3, TExtra4, TOut>(
            Func<TExtra1, TExtra2, TExtra3, TExtra4, T, Task<TOut>> function,
            TExtra1 extra1,
            TExtra2 extra2,
            TExtra3 extra3,
            TExtra4 extra4)
        {
            return _value is T
                ? await function(extra1, extra2, extra3, extra4, _value)
                : _value;
        }

        /// <summary>
        /// On success the given result is returned without calling anything; errorFunc receives the
        /// stored value only in the other case.
        /// </summary>
        public async Task<TOut> Match<TOut>(
            TOut result,
            Func<ErrorList, Task<TOut>> errorFunc) =>
            _value is T
                ? result
                : await errorFunc(_value);
    }
}
